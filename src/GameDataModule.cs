/// <summary>
/// Declares an empty class that holds no data or behaviour.
/// </summary>
public class GameDataModule {
}
