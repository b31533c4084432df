/*
 * One zombie's health and attack; each spawned zombie gets its own copy.
 */
[System.Serializable]
public class ZombieAttribute {
	
	public float hp;
	public float maxHP;
	public float damage;
	public float attackSpeed;
	public int headDefence;
}
