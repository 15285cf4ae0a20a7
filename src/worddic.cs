// The word list that the scene loads: entries 1..249, one array per field.
public class worddic {
	public int[] wid = new int[250];
	public string[] engword = new string[250];
	public string[] chnword = new string[250];
	public string[] fn = new string[250];
	public string[] avoiditems = new string[250];
	public int[] rankx = new int[250];
	public string[] preferitems = new string[250];
}
