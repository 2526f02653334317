// Stand-in for the operator panel's command items (BelneVel.KRCModel.Commands): a command id and
// the plug-in's method that carries it out.
namespace BelneVel.KRCModel.Commands
{
	public class CommandItem
	{
		public delegate void CommandDelegate(object[] args);

		public readonly short Id;
		public readonly CommandDelegate Command;

		public CommandItem(short id, CommandDelegate command)
		{
			Id = id;
			Command = command;
		}
	}
}
