/// <summary>
/// Sound effects, numbered as the clip ids of AudioManager.AudioCp.
/// </summary>
public enum e_PlaySoundType
{
    Button = 1,
    Click = 2,
    ClickStart = 6
}
