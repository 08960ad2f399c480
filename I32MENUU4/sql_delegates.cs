/*
 * Declares three delegate types: two that take one int and return nothing, and sql, which takes an
 * ArrayList and eight strings and returns an int.
 */
using System.Collections;
using System.Web;
using System.Windows.Forms;

delegate void close_v(int commit_ii);
delegate int sql(ArrayList s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si);
delegate void transaction_v(int commit_ii);
