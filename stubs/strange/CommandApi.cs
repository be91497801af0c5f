// Stand-in for strangeioc's command contract (strange.extensions.command.api): something that can be executed.
namespace strange.extensions.command.api
{
    public interface ICommand
    {
        void Execute();
    }
}
