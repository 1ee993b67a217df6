using UnityEngine;

/// <summary>
/// Plays the background music of the role-creation scene: setMusic plays mMusic[type] on
/// GameSound's music channel 0.
/// </summary>
public class demo : MonoBehaviour
{
	public enum muiscType
	{
		ZhanDou1,
		ShanZhuang,
	}

	public AudioClip[] mMusic;

	public void setMusic(muiscType type)
	{
		if (mMusic != null && (int)type < mMusic.Length)
		{
			GameSound.sPlaySound(mMusic[(int)type], 0);
		}
	}
}
