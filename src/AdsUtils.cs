/// <summary>
/// Appends an encoded utm_source referrer naming the source to a store URL.
/// </summary>
public class AdsUtils
{
    public static string CreateStoreUrl(string url, string source)
    {
        return url + "&referrer=utm_source%3D" + source;
    }
}
