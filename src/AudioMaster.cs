/*
 * Routes every game sound through one AudioSource with PlayOneShot, so a new clip layers over one
 * still playing instead of cutting it off. The mute flag lives only in Saver.Game, and it is
 * pushed to the global AudioListener volume at Start and whenever it is toggled.
 */
using UnityEngine;
using static BrivaVia.Lantelin;

/// <summary>
/// Plays the game's sounds, one clip each. Muting is saved and silences the listener. If the scene
/// has no instance, one is created and kept across scene loads.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioMaster : MonoBehaviour
{
    private static AudioMaster instance = null;
    public static AudioMaster Instance
    {
        get
        {
            // Unity's overloaded null check is also true after the cached object was destroyed, so
            // a stale instance is looked up or created again.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(AudioMaster)) as AudioMaster;
                if (instance == null)
                {
                    instance = new GameObject("AudioMaster").AddComponent(typeof(AudioMaster)) as AudioMaster;
                }

                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public AudioClip fight, gotHit, helloFemale, helloMale, lootBarrel, lootDungeonKey, lootGems, lootGold, lootHeal, lootSword,
        panelShown, resurrect, currencySpend;

    public bool AudioMuted
    {
        // A flag that was never saved counts as unmuted; Exists is checked first so Load is never
        // asked for a missing key.
        get { return Saver.Game.Exists("AudioMaster.AudioMuted") && Saver.Game.Load<bool>("AudioMaster.AudioMuted"); }
    }

    void Start()
    {
        // Volume is only ever set to 0 or 1, so any other listener volume set elsewhere is
        // overwritten here.
        AudioListener.volume = AudioMuted ? 0f : 1f;
    }

    public void ToggleAudioMute(bool muted)
    {
        Saver.Game.Save(muted, "AudioMaster.AudioMuted");
        AudioListener.volume = muted ? 0f : 1f;
    }

    void Play(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void PlayFight() { Play(fight); }
    public void PlayGotHit() { Play(gotHit); }
    public void PlayHelloFemale() { Play(helloFemale); }
    public void PlayHelloMale() { Play(helloMale); }
    public void PlayLootBarrel() { Play(lootBarrel); }
    public void PlayLootDungeonKey() { Play(lootDungeonKey); }
    public void PlayLootGems() { Play(lootGems); }
    public void PlayLootGold() { Play(lootGold); }
    public void PlayLootHeal() { Play(lootHeal); }
    public void PlayLootSword() { Play(lootSword); }
    public void PlayPanelShown() { Play(panelShown); }
    public void PlayResurrect() { Play(resurrect); }
    public void PlayCurrencySpend() { Play(currencySpend); }
}
