/*
 * Describes a shop item whose stock is saved under key plus "count"; every change calls
 * Data.OnPropsUpdate.
 */
using UnityEngine;

public class PropsAttribute : MonoBehaviour {

	public string key;
	public int Count {
		get {
			return Data.Self.GetInt(key + "count");
		}
		set {
			Data.Self.SetInt(key + "count", value);	
			Data.OnPropsUpdate();
		}
	}
	
	public string iconName;
	public int buy1Price = 1;
	public int buy5Price = 5;
	public int buy10Price = 10;
}
