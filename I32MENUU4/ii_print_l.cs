/// <summary>
/// Plain data holder for command and data text, an index, a count, coordinates and three spare
/// floats, with no behaviour beyond storage.
/// </summary>
public class ii_print_l {
  public string command_s = "";
  public int data = 0;
  public string data_s = "";
  public string etc_s = "";

  public int index = 0;
  public int cnt = 0;
  public float x = 0;
  public float y = 0;
  public float x2 = 0; // result data
  public float y2 = 0; // result data
  public float etc1 = 0;
  public float etc2 = 0;
  public float etc3 = 0;

  public ii_print_l() {}

  /// <summary>
  /// Copies every field, so later changes to either object leave the other unaffected.
  /// </summary>
  public ii_print_l(ii_print_l p_ni) {
    command_s  = p_ni.command_s;
    data  = p_ni.data;
    data_s  = p_ni.data_s;
    etc_s  = p_ni.etc_s;

    index  = p_ni.index;
    cnt  = p_ni.cnt;
    x  = p_ni.x;
    y  = p_ni.y;
    x2  = p_ni.x2;
    y2  = p_ni.y2;
    etc1  = p_ni.etc1;
    etc2  = p_ni.etc2;
    etc3  = p_ni.etc3;
  }
}
