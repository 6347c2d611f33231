namespace SqlScripter.Metadata
{
	/// <summary>
	/// Column system types that decide ANSI padding, valued as system_type_id in the catalog.
	/// </summary>
	public enum ESystemType
	{
		VarBinary = 165,
		VarChar = 167,
		Binary = 173,
		Char = 175
	}
}
