using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Client interface for custom native template ads.
    public interface ICustomNativeTemplateClient
    {
        // Returns the Id of the template used to render ad.
        String GetTemplateId();

        // Returns the image falling in the category specified by the key.
        byte[] GetImageByteArray(string key);

        // Returns the names of assets whose values can be fetched using |GetText|.
        List<String> GetAvailableAssetNames();

        // Returns text value corresponding to the asset specified by the key.
        String GetText(string key);

        // Non asset image and text views that are clickable should call this method
        // on click.
        void PerformClick(String assetName);

        // Should be called to indicate that a custom ad has been displayed.
        void RecordImpression();
    }
}
