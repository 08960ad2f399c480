/// <summary>
/// Holds a single public read-only string field named s.
/// </summary>
public class ii_obfuscate_l
{
  public readonly string s = "";
}
