using System.Windows.Input;

namespace CommonUI.Controls
{
    /// <summary>
    /// A command and its parameter, kept together (for example in an element's Tag) to run later.
    /// </summary>
    public class CommandHolder
    {
        /// <summary>Keeps the command and its parameter.</summary>
        public CommandHolder(ICommand command, object commandParameter)
        {
            Command = command;
            CommandParameter = commandParameter;
        }

        /// <summary>The command to run.</summary>
        public ICommand Command { get; private set; }

        /// <summary>The parameter to run it with.</summary>
        public object CommandParameter { get; private set; }
    }
}
