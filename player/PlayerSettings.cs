using System.IO;
using System.Text.Json;

/// <summary>
/// The player's settings file: where the game-server stand-in listens, where the game tables are,
/// and the account the platform SDK stand-in signs in with.
/// </summary>
public class PlayerSettings
{
	public string serverUrl { get; set; }
	public string resourcesFolder { get; set; }
	public string account { get; set; }
	public string sid { get; set; }
	public int channel { get; set; }
	public bool pressLogin { get; set; }
	public int maxFrames { get; set; }

	public string ServerListUrl { get { return serverUrl + "/SwordsmanDomain/serverList"; } }
	public string MachineIdUrl { get { return serverUrl + "/SwordsmanDomain/activateDevice"; } }

	/// <summary>Reads the file; a relative resourcesFolder is taken from the file's own folder.</summary>
	public static PlayerSettings Read(string file)
	{
		PlayerSettings s = JsonSerializer.Deserialize<PlayerSettings>(File.ReadAllText(file));
		s.resourcesFolder = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), s.resourcesFolder));
		return s;
	}
}
