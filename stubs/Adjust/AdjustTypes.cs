// Stand-in for the Adjust SDK types that IAdjust names: an ad attribution service, not rebuilt.
// Nothing calls them, so they are empty.
namespace com.adjust.sdk
{
    public class AdjustAttribution { }
    public class AdjustConfig { }
    public class AdjustEvent { }
}
