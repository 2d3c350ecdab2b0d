/*
 * Three sound effect ids; Footstep is 0 and the default.
 */
namespace PRIDALIN.DQ2
{
    public enum SoundFXType
    {
        Footstep,
        SFX_INT_FISHFINDER_RECORDNEW,
        SFX_INT_FISHFINDER_RECORDNONE
    }
}
