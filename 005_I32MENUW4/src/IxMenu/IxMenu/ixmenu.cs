/*
 * Runs a window that holds one ii_menu_l filling its whole client area. Main builds ii_z_l from
 * the arguments, returns at once when version_b reports true, and otherwise runs the form,
 * silently swallowing any exception.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;

public class ixmenu_l : Form
{
		ii_menu_l menu_n;
												
	[STAThread]
	public static void Main(string[] arg_sxi)
	{
		ii_z_l z_ni=new ii_z_l("MENU",arg_sxi);
		if(z_ni.version_n.version_b(z_ni.s_arg_a)) return;

		try
	  	{
			Application.Run(new ixmenu_l(z_ni));
	  	}
	 	catch(Exception)
	  	{
		}
	}

		public void repaint_v()
		{
			this.Refresh();
		}

		public void set_focus_v()
		{
			this.Focus();
		}

		public void close_v()
		{
	 		try
		 	{
			 Close();
		   	}
		 	catch(Exception)
		  	{
		  	}
		}
												
						
	public ixmenu_l(ii_z_l z_ni)
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ixmenu_l));
		this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
		menu_n=new ii_menu_l(z_ni,this);
		menu_n.Dock=DockStyle.Fill;
		// The same N_COLOR goes into red, green and blue, giving a gray; it must lie in 0 to 255,
		// or FromArgb throws.
		this.BackColor=Color.FromArgb(z_ni.N_COLOR,z_ni.N_COLOR,z_ni.N_COLOR);
		this.Controls.Add(menu_n);
	}
}
