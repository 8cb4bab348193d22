namespace SelvaRel
{
    /// <summary>
    /// The command class the plug-in registers with the CAD system; the plug-in is driven through
    /// its COM components and defines no commands.
    /// </summary>
    public class CommandHook
    {
    }
}
