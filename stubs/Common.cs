// Stand-in for the maker's WinForms message boxes (PELVAVIO.Common.UI.WinForms) and its sign-in
// service (PELVAVIO.ApplicationServices.Security, PELVAVIO.Security.ExceptionObjects): any
// non-empty user name and password signs in.
using System;
using System.Windows.Forms;
using PELVAVIO.Security.ExceptionObjects;

namespace PELVAVIO.Common.UI.WinForms
{
	public class CommonMessageBox
	{
		public static DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	public class CommonMessageBoxQuestion
	{
		public static DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}

namespace PELVAVIO.Security.ExceptionObjects
{
	/// <summary>
	/// A refused sign-in.
	/// </summary>
	public class AuthenticationException : Exception
	{
		public AuthenticationException(string message) : base(message)
		{
		}
	}
}

namespace PELVAVIO.ApplicationServices.Security
{
	public class SecurityService
	{
		/// <summary>
		/// Signs the user in, or throws AuthenticationException.
		/// </summary>
		public static void SignIn(string userName, string password)
		{
			if(String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(password))
			{
				throw new AuthenticationException("Please enter your user name and password.");
			}
		}
	}
}
