/// <summary>
/// Declares an empty class with no fields, events or methods.
/// </summary>
public class GameOverDialog
{
}
