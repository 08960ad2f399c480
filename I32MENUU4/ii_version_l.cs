/*
 * Answers a call whose two arguments are both VERSION, in any case, by writing the program's
 * version to I/TMP/VERSION_<main program>.TXT, overwriting any earlier file. ICHART gets
 * VERSION_CHART, IPRINT gets VERSION_PRINT, and any other program gets VERSION1 and VERSION2
 * separated by a tab.
 */
using System;
using System.Collections;

public class ii_version_l{
private ii_z_l         z_p;
public  readonly int   VERSION2       =1;
public  readonly int   VERSION1       =32;
public  readonly int   VERSION_PRINT  =11;
public  readonly int   VERSION_CHART  =1;
public ii_version_l( ii_z_l z_ni){
z_p = z_ni;}
public bool version_b( ArrayList s_arg_ai){
if( 2 != z_p.count_s_i( s_arg_ai)) return false;
if( !z_p.e2s_b( z_p.upper_s( z_p.at_s( s_arg_ai, 0)),"VERSION") || !z_p.e2s_b( z_p.upper_s( z_p.at_s( s_arg_ai, 1)),"VERSION")) return false;
String        pon_file_s         = z_p.os_drive_s + z_p.dir_s + "I" + z_p.dir_s + "TMP" + z_p.dir_s + "VERSION_" + z_p.main_program_s + ".TXT";
ii_write_l               write_n;
write_n               = new ii_write_l( z_p);
if( write_n.open_b( pon_file_s,"OT","/")){
if( z_p.e2s_b( z_p.main_program_s, "ICHART")) write_n.write_b( z_p.to_i_s( VERSION_CHART)); else
write_n.write_b( z_p.e2s_b( z_p.main_program_s, "IPRINT")? z_p.to_i_s( VERSION_PRINT) : z_p.to_i_s( VERSION1)+"\t" + z_p.to_i_s( VERSION2));
write_n.write_close_v();}
// True once the arguments match, even if the file could not be opened.
return true;
}
}
