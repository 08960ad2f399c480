/*
 * Writes text records to one file at a time, adding a line ending to each. open_b must succeed
 * before write_b, and a second open_b fails until write_close_v runs. A failed write closes the
 * file, so later writes fail with "not open write".
 */
using System;
using System.Text;
using System.IO;

public class ii_write_l{
private readonly      String    UNIX_RECORD_END_S   ="\n";
private readonly      String    WINDOWS_RECORD_END_S="\r\n";
public                String    write_file_s        ="";
public                String    write_name_s        ="";
private               String    record_end_s        ;
private ii_z_l write_z_p;
private	System.IO.FileStream    FileStream_n        =null;
private	System.IO.StreamWriter  StreamWriter_n      =null;
public ii_write_l( ii_z_l z_ni){
write_z_p              = z_ni;}
public bool write_b( String data_si){
if( null==FileStream_n){write_z_p.err_s = "not open write"; return false;}
try{
         // ファイルにデータ書き込み
         StreamWriter_n.Write( data_si + record_end_s);}
catch (Exception e_ni) {write_z_p.err_s = write_z_p.message_s( e_ni);write_close_v(); return false;}
return true;}
public bool open_b( String file_si, String append_si, String encoding_si){
String[]     sx;
// encoding_si may be "encoding,name", where name picks the line ending.
sx                            = write_z_p.split_sx( encoding_si,',');
String       name_s           = "";
Encoding     env_n;
if( 1 < write_z_p.count_sx_i( sx)){
encoding_si                   = write_z_p.trim_s( sx[0]);
name_s                        = write_z_p.trim_s( write_z_p.upper_s( sx[1]));}
if( null!=FileStream_n){write_z_p.err_s = "already open write"; return false;}
// With no name, it is "\n" except when os_c is 'W'; name "U" always gives "\n", and any other name
// gives "\r\n".
record_end_s                  = (write_z_p.e2s_b( name_s,"") && 'W'!=write_z_p.os_c) || write_z_p.e2s_b( name_s, "U") ? UNIX_RECORD_END_S : WINDOWS_RECORD_END_S;
 write_file_s                  = file_si;
env_n = write_z_p.encoding_n( encoding_si);
if( null==env_n) {write_z_p.err_s = "Bad Encoding(" + encoding_si + ")"; return false;}
try{
        // ADD appends, OT overwrites, and anything else uses CreateNew, which fails if the file
        // exists. FileShare.Read lets other readers open the file meanwhile.
        FileStream_n = File.Open(write_file_s,
	    write_z_p.e2s_b( append_si,"ADD") ? FileMode.Append :
		write_z_p.e2s_b( append_si,"OT")    ? FileMode.Create : FileMode.CreateNew ,
		FileAccess.Write, FileShare.Read);
// The given encoding is used unless encoding_si is empty, or is "/" on a non-'W' system; then
// StreamWriter's default UTF-8 applies.
if( !write_z_p.e2s_b( encoding_si,"") && (!write_z_p.e2s_b( encoding_si,"/") || 'W'==write_z_p.os_c)) StreamWriter_n = new StreamWriter( FileStream_n, env_n); else
        StreamWriter_n = new StreamWriter( FileStream_n);
}
catch (Exception e_ni) {write_z_p.err_s = write_z_p.message_s( e_ni);write_close_v(); return false;}
return true;}
/// <summary>
/// Can be called at any time, even twice; clearing both fields lets open_b succeed again.
/// </summary>
public void write_close_v(){
try{
if( null!=StreamWriter_n) StreamWriter_n.Close();}catch(Exception e_ni) {}
try{
if( null!=FileStream_n) FileStream_n.Close();}catch(Exception e_ni) {}
StreamWriter_n             = null;
FileStream_n               = null;}
}
