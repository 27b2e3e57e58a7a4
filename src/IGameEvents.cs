/// <summary>
/// Events for game end and combo reset, both passing plain EventArgs.
/// </summary>
public interface IGameEvents
{
    event System.EventHandler<System.EventArgs> OnGameEnd;
    event System.EventHandler<System.EventArgs> OnComboReset;
}
