/// <summary>
/// A level's own setup, run by MissionGenerator when the level starts.
/// </summary>
public interface LevelSpecificInit
{
	void InitializeLevel ();
}
