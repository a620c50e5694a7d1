/// <summary>
/// Returns each character of e XORed with n, or null when called from an assembly whose full name
/// differs from the executing one.
/// </summary>
internal class Module1
{
	public static string SERT(string e, int n)
	{
		if (System.Reflection.Assembly.GetExecutingAssembly().FullName != System.Reflection.Assembly.GetCallingAssembly().FullName)
		{
			return null;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		string text = e;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			stringBuilder.Append((char)(c ^ n));
		}
		return stringBuilder.ToString();
	}
}
