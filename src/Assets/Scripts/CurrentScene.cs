/// <summary>
/// Marks which scene the GameManager reports as current; Player only reads input during Battle.
/// </summary>
public enum CurrentScene
{
    Title,
    Battle
}
