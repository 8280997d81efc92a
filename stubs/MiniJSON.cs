// Stand-in for the analytics SDK's JSON namespace, which CBAnalytics.cs imports: nothing in it is
// called, so it holds one empty class for the namespace to exist.
namespace ChartboostSDK.MiniJSON
{
    public static class Json { }
}
