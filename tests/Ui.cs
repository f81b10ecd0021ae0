using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVAVIO.WTSClient.Tests
{
	/// <summary>
	/// Answers the modal windows the program opens, in order, from a timer on the test's thread.
	/// </summary>
	internal static class Ui
	{
		/// <summary>Captions of the modal windows answered, in order.</summary>
		public static readonly List<string> Seen = new List<string>();
		private static readonly Queue<Action<Form>> s_Answers = new Queue<Action<Form>>();
		private static System.Windows.Forms.Timer s_Timer;
		private static Form s_LastAnswered;

		/// <summary>
		/// Queues the answer to the next modal window.
		/// </summary>
		public static void Then(Action<Form> answer)
		{
			if(s_Timer == null)
			{
				s_Timer = new System.Windows.Forms.Timer();
				s_Timer.Interval = 50;
				s_Timer.Tick += delegate { AnswerTopmost(); };
				s_Timer.Start();
			}
			s_Answers.Enqueue(answer);
		}

		/// <summary>
		/// Answers a message box or dialog by clicking its button.
		/// </summary>
		public static Action<Form> Click(string button)
		{
			return delegate(Form form) { Find<Button>(form, b => b.Text.Replace("&", "") == button).PerformClick(); };
		}

		private static void AnswerTopmost()
		{
			Form top = null;
			foreach(Form form in Application.OpenForms)
			{
				if(form.Modal && form.Visible)
				{
					top = form;
				}
			}
			if(top == null || top == s_LastAnswered)
			{
				return;
			}
			s_LastAnswered = top;
			Seen.Add(top.Text);
			Action<Form> answer = s_Answers.Count > 0 ? s_Answers.Dequeue() : f => f.Close();
			top.BeginInvoke(answer, top);
		}

		/// <summary>
		/// The first control of the type below the parent that matches.
		/// </summary>
		public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
		{
			foreach(Control control in parent.Controls)
			{
				T found = control as T;
				if(found != null && match(found))
				{
					return found;
				}
				found = Find<T>(control, match);
				if(found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// The control of the name below the parent.
		/// </summary>
		public static T Named<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Pumps the test's messages until the condition holds or five seconds pass.
		/// </summary>
		public static bool WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(5);
			while(!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}

		/// <summary>
		/// Forgets the answers and captions of the test, and its thread's timer.
		/// </summary>
		public static void Reset()
		{
			if(s_Timer != null)
			{
				s_Timer.Dispose();
				s_Timer = null;
			}
			s_Answers.Clear();
			Seen.Clear();
			s_LastAnswered = null;
		}
	}
}
