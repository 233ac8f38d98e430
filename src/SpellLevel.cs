/// <summary>
/// Three spell levels, numbered implicitly from 0 (LEVEL1) to 2 (LEVEL3).
/// </summary>
public enum SpellLevel{
	LEVEL1,
	LEVEL2,
	LEVEL3
}
