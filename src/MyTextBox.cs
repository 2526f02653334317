/*
 * Text box that uses Up and Down to move focus between fields of the RobotData control three
 * parents up, instead of handling them as input. It selects all its text on entry.
 */
using System;
using System.Windows.Forms;

namespace BelneVel.RobotData
{
	public class MyTextBox : TextBox
	{
		/// <summary>
		/// Returning false for Up and Down sends them to ProcessDialogKey.
		/// </summary>
		protected override bool IsInputKey(Keys key)
		{
			if (key==Keys.Up)
				return false;
			if (key==Keys.Down)
				return false;
			return base.IsInputKey(key);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
					((RobotData)Parent.Parent.Parent).ucRobotName.Focus();
					return true;
				case Keys.Down:
					// Down goes to the serial field only when it is editable; otherwise it moves
					// to the robot name field.
					if ( ((RobotData)Parent.Parent.Parent).ucSerial.Editable )
						((RobotData)Parent.Parent.Parent).ucSerial.Focus();
					else
						((RobotData)Parent.Parent.Parent).ucRobotName.Focus();
					return true;
				default:
					return base.ProcessDialogKey (keyData);
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.SelectAll();
		}
	}
}
