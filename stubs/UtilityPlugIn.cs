// Stand-in for the TV plug-in host's base class of utility plug-ins: it holds nothing the plug-in calls.
namespace Tizen.TV.Service.SAFSdk
{
    public class UtilityPlugIn
    {
    }
}
