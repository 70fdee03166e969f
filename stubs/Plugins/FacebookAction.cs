// Stand-in for the Facebook plug-in's action enum (what the player did, for a story post): only
// the value the game uses.
public enum FacebookAction
{
	Completed
}
