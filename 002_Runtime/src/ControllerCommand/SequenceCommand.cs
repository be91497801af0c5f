using System;
using strange.extensions.command.api;

namespace Runtime.ControllerCommand
{
    /// <summary>
    /// A sequence of steps the game runs as one command.
    /// </summary>
    public class SequenceCommand : ICommand
    {
        private readonly Action _steps;

        public SequenceCommand(Action steps) => _steps = steps;

        public ICommand GetCommandInstance() => this;

        public void Execute() => _steps();
    }
}
