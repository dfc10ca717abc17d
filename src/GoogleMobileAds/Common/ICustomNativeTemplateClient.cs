using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a loaded custom native template ad. Asset keys come from
    /// GetAvailableAssetNames and are passed to GetText and GetImageByteArray; impressions and
    /// clicks are reported back through RecordImpression and PerformClick.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Get the template ID of the CustomNativeTemplate.
        string GetTemplateId();

        // Returns the byte array for the image asset with the given key.
        byte[] GetImageByteArray(string key);

        // GetAvailableAssetNames gets the list of asset keys present in the CustomNativeTemplate.
        List<string> GetAvailableAssetNames();

        // Returns the text value of the asset as a string.
        string GetText(string key);

        // Call to indicate that the asset was "clicked" i.e. uses the was interacting with the asset.
        void PerformClick(string assetName);

        // Call to notify that the ad impression has been recorded.
        void RecordImpression();
    }
}
