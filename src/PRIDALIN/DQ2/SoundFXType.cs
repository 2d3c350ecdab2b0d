namespace PRIDALIN.DQ2
{
    public enum SoundFXType
    {
        Footstep
    }
}
