/*
 * Wraps step functions as actions and queues them in a chain. The chain runs one step per
 * ExecuteNext call, and each step receives the chain's shared parameter and produces a result for
 * the caller. Each command builds such a chain in its Execute method, and PluginCommand hands it
 * to the current context's ProcessCommandResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BraveLix
{
    /// <summary>
    /// Signature of one step. It reads the context and the chain's parameter and reports its
    /// outcome through result, which may be null.
    /// </summary>
    public delegate void ActionFunc    (CommandContext context, object parameter, out PluginCommandResult result);

	[GuidAttribute( "F1DDE6E0-8CC5-41c7-B062-301941C3A53F" )]
	public class CommandAction
	{
		ActionFunc Func;
        /// <summary>
        /// Creates new instance of CommandAction class
        /// </summary>
        /// <param name="af">Function to call on Execute</param>
        public CommandAction(ActionFunc af)
        {
            Func = af;
        }

		public void Execute( CommandContext context, object parameter, out PluginCommandResult result )
		{
            Func(context, parameter, out result);
        }
	}

	public class CommandActionChain
	{
		private List<CommandAction> m_Actions;
		private object m_Parameter;
        private CommandAction m_CurrentAction;

        public CommandActionChain(object parameter)
        {
            m_Parameter = parameter;

            m_Actions = new List<CommandAction>();

            m_CurrentAction = null;
        }

        /// <summary>
        /// Removes the first queued action before running it, so each action runs once, in the
        /// order it was added. An exception from the action is traced and clears the current
        /// action, leaving result null. With nothing queued, the call does nothing.
        /// </summary>
        public void ExecuteNext(CommandContext context, out PluginCommandResult result)
        {
            result = null;

            try
            {
                if (m_Actions.Count > 0)
                {
                    m_CurrentAction = m_Actions[0];

                    m_Actions.RemoveAt(0);

                    m_CurrentAction.Execute(context, m_Parameter, out result);
                }
                else
                    m_CurrentAction = null;
            }
            catch (System.Exception exception)
            {
                Trace.Message(exception);
                m_CurrentAction = null;
            }
        }

        public void AddAction( ActionFunc af )
        {
            m_Actions.Add( new CommandAction( af ) );
        }

		public bool IsEmpty()
		{
			return ( 0 == m_Actions.Count );
		}
	}

}
