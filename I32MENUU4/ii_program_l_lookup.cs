using System.Collections;
using System.Windows.Forms;

public partial class ii_program_l
{

public bool exit_b( string s_si, string cmd_si )
{
z_p.t_v( z_p.PR, "exit_b(" );

if ( z_p.e4s_b( now_kind_s, "SET", "DATA", "START" ) )
{
find_name_i = now_cnt;
if ( find_name_b( s_si, da_now_ap ) )
{
// A match at now_cnt itself counts only for the EXIT command. Other commands need the match to be
// at a different index.
if ( find_name_i != now_cnt || z_p.e2s_b( cmd_si, "EXIT" ) )
{
exit_cnt = find_name_i;
return true;
};
};
};
z_p.err_s = "not found (data name) " + cmd_si + "[" + s_si + "]";
return false;
}

//-public bool find_name_b( string s_si )

public bool find_name_b( string s_si )
{
z_p.t_v( z_p.PR, "find_name_b(" );

// DATA lookup starts at index 1 and skips entry 0, while SET, WORK and TABLE start at 0.
find_name_i = 1;
find_name_kind_s = "DATA";
if ( find_name_b( s_si, da_data_a ) )
{
z_p.t_v( z_p.PR, "find_name_b)1" );
return true;
};


find_name_i = 0;
find_name_kind_s = "SET";
if ( find_name_b( s_si, da_set_a ) )
{
z_p.t_v( z_p.PR, "find_name_b)2" );
return true;
};


find_name_i = 0;
find_name_kind_s = "WORK";
if ( find_name_b( s_si, da_work_a ) )
{
z_p.t_v( z_p.PR, "find_name_b)3" );
return true;
};


find_name_i = 0;
find_name_kind_s = "TABLE";
if ( find_name_b( s_si, da_table_a ) )
{
z_p.t_v( z_p.PR, "find_name_b)4" );
return true;
};

z_p.t_v( z_p.PR, "find_name_b)5" );
return false;
}
//-end find_name_b

//-public bool find_name_b( string s_si, ArrayList da_ai )

public bool find_name_b( string s_si, ArrayList da_ai )
{
s_si = z_p.upper_s( s_si );
// The search resumes from the current find_name_i rather than from zero, so callers must set it
// first. A miss leaves it at -1 and clears the found entry.
while ( z_p.count_da_i( da_ai ) > find_name_i )
{
if ( z_p.e2s_b( z_p.at_da( da_ai, find_name_i ).name_s, s_si ) )
{
da_find_name_data_p = z_p.at_da( da_ai, find_name_i );
return true;
};
find_name_i += 1;
};
find_name_i = -1;
da_find_name_data_p = null;
return false;
}
//-end find_name_b

//-public int offset_x_i( int line_ii )

public int offset_x_i( int line_ii )
{
if ( 1 == sw_x_scroll && line_ii > click_set_bottom )
{
return scroll_x_offset;
}
else
{
return 0;
};
}
//-end offset_x_i

//-public int offset_y_i( int line_ii, int column_ii )

public int offset_y_i( int line_ii, int column_ii )
{
if ( 1 == sw_y_scroll && line_ii >= scroll_y_line_top )
{
return scroll_y_offset;
}
else
{
return 0;
};
}
//-end offset_y_i

//-public bool set_data_data_b( string name_si, ArrayList da_ai )

public bool set_data_data_b( string name_si, ArrayList da_ai )
{
z_p.t_v( z_p.PR, "set_data_data_b(" );

int i = 0;
while ( z_p.count_da_i( da_ai ) > i )
{
if ( z_p.e2s_b( z_p.at_da( da_ai, i ).name_s, name_si ) )
{
da_set_data_data_p = z_p.at_da( da_ai, i );
set_data_data_s = da_set_data_data_p.data_s;
// An empty type1_s gives type ' '.
set_data_type_c = ( 1 > z_p.length( da_set_data_data_p.type1_s ) ) ? ' ' : z_p.at_s_c( da_set_data_data_p.type1_s, 0 );

z_p.t_v( z_p.PR, "set_data_data_b)1" );
return true;
};
i += 1;
};

da_set_data_data_p = null;
set_data_data_s = "";
set_data_type_c = ' ';

z_p.t_v( z_p.PR, "set_data_data_b)2" );
return false;
}
//-end set_data_data_b

//-public string func_date_s( string si, int sw_date )

public string func_date_s( string si, int sw_date )
{
if ( 1 == sw_date ) return si;

// Empty date2/date3 parts are dropped together with their copy of si; e.g. with only date1 and
// date4 set, the result is date1 + si + date4.
return z_mt_p.db_n.date1_s + si + ( ( z_p.e2s_b( z_mt_p.db_n.date2_s, "" ) ) ? "" : z_mt_p.db_n.date2_s + si ) + ( ( z_p.e2s_b( z_mt_p.db_n.date3_s, "" ) ) ? "" : z_mt_p.db_n.date3_s + si ) + z_mt_p.db_n.date4_s;
}
//-end func_date_s

//-public string get_data_s( string s_si )

public string get_data_s( string s_si )
{
z_p.t_v( z_p.PR, "get_data_s(" );

ii_zz_l s_l = new ii_zz_l();
ii_zz_l type_c_l = new ii_zz_l();
bool b = get_data_b( s_l, type_c_l, s_si, 0 );
string s_t = s_l.s;
// On failure, return "" whatever was left in s_l.
if ( b ) return s_t;

return "";
}
//-end get_data_s

//-public bool get_data_b( ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si )

public bool get_data_b( ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si )
{
return get_data_b( s_ni, type_c_ni, s_si, 0 );
}
//-end get_data_b

//-public bool get_data_b( ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si, int sw_ii )

public bool get_data_b( ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si, int sw_ii )
{
if ( get_data_b( s_ni, type_c_ni, "", s_si, sw_ii ) ) return true;

if ( 'T' == z_mt_p.program_c || z_p.e8c_b( z_p.at_s_c( s_si, 0 ), '%', '_', '#', '!', '@', '^', ' ' ) ) return false;

if ( '$' == z_p.at_s_c( s_si, 0 ) )
{
// A name starting with '$' that failed lookup counts as found only when exactly one program is
// listed.
if ( 1 == z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) ) return true;
return false;
};

if ( 1 >= z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) ) return false;
// With several programs, retry the lookup with a "$" prefix.
return get_data_b( s_ni, type_c_ni, "$", s_si, sw_ii );
}

};
