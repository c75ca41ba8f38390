/*
 * Holds the game's audio sources and two mute toggles. MusicChange switches the background and
 * start-screen music, and SoundChange switches the effect sounds, each between volume 0 and 0.5.
 * Both flags start true, so the first call of either one mutes.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource ConfirmAudioSource;
    public AudioSource LaughAudioSource;
    public AudioSource BathRoomAudioSource;
    public AudioSource PlayGroundAudioSource;
    public AudioSource StartButtonAudioSource;
    public AudioSource StartingAudioSource;
    public AudioSource ThrowAudioSource;

    public UserInfo userInfo;

    bool musicSwitch = true;
    bool soundSwitch = true;
    public AudioSource GetPlayingAudioSource()
    {
        // Only the two background keys have a music source; any other value returns null.
        switch (userInfo.GetCurrentBg)
        {
            case "background1":
                return BathRoomAudioSource;
            case "background2":
                return PlayGroundAudioSource;
            default:
                return null;
        }
    }

    public void MusicChange()
    {
        if (musicSwitch)
        {
            BathRoomAudioSource.volume = 0;
            PlayGroundAudioSource.volume = 0;
            StartingAudioSource.volume = 0;
        }
        else
        {
            BathRoomAudioSource.volume = 0.5f;
            PlayGroundAudioSource.volume = 0.5f;
            StartingAudioSource.volume = 0.5f;
        }
        // The flag flips after the volumes are set, so it is true while the music is audible.
        musicSwitch = !musicSwitch;
    }

    public void SoundChange()
    {
        if (soundSwitch)
        {
            ConfirmAudioSource.volume = 0;
            LaughAudioSource.volume = 0;
            StartButtonAudioSource.volume = 0;
            ThrowAudioSource.volume = 0;
        }
        else
        {
            ConfirmAudioSource.volume = 0.5f;
            LaughAudioSource.volume = 0.5f;
            StartButtonAudioSource.volume = 0.5f;
            ThrowAudioSource.volume = 0.5f;
        }
        soundSwitch = !soundSwitch;
    }
}
