using System;
using strange.extensions.command.api;

namespace Runtime.ControllerCommand
{
    /// <summary>
    /// A sequence of steps the game runs as one command; each instance runs the steps once.
    /// </summary>
    public class SequenceCommand
    {
        private readonly Action _steps;

        public SequenceCommand(Action steps) => _steps = steps;

        public ICommand GetCommandInstance() => new Instance(_steps);

        private class Instance : ICommand
        {
            private readonly Action _steps;

            public Instance(Action steps) => _steps = steps;

            public void Execute() => _steps();
        }
    }
}
