/*
 * The languages the game ships; each name is also the name of a LanguageController child.
 */
public enum Language {
	CN, EN, JP, KR, GE, RU, ES
}
