namespace ScriptsPause
{
    /// <summary>
    /// Marks a script that GameService.PauseScripts leaves running.
    /// </summary>
    public interface INotPausable
    {
    }
}
