// Stands in for the native Google+ page plugin (GooglePlus2x): it prints the page it would open.
using UnityEngine;

public class GooglePlus2x
{
    private static string url;

    public static void setupUrl(string pageUrl)
    {
        url = pageUrl;
    }

    public static void showGooglePlus(string page)
    {
        Debug.Log("Google+ page: " + page);
    }

    public static void showGooglePlus()
    {
        showGooglePlus(url);
    }
}
