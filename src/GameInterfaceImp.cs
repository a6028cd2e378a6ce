/// <summary>
/// The game's side of the publisher's SDK, handed to it by GameRoot.
/// </summary>
public class GameInterfaceImp : GameInterface
{
}
