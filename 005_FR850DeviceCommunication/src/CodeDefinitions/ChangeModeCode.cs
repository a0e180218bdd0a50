/*
 * Two mode values, passed to the ChangeMode action of the operation status holder.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
    public enum ChangeModeCode
    {
        RUN,
        COOLING
    }
}
