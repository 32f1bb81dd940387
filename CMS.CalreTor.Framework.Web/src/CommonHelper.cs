/*
 * Maps a login provider name to the path of its icon under /media/CalreTor/social/, ignoring
 * letter case. For example, "Twitter" becomes "twitter" and yields
 * "/media/CalreTor/social/twitter_35.png". A provider that fails the IsNotNullAndNotEmpty check,
 * or that matches no case, yields an empty string. GetDefailtProfilePicUrl returns string.Empty on
 * every call.
 */
using System;
using System.Web;
using CalreTor.Utilities;

namespace CMS.CalreTor.Framework.Web
{
    public static class CommonHelper
    {
        public static string GetLoginProviderImage(string loginProvider)
        {
            string imgPath = string.Empty;
            string img = string.Empty;
            if (loginProvider.IsNotNullAndNotEmpty())
            {
                // The {0} placeholder is filled below only when a case matched.
                imgPath = "/media/CalreTor/social/{0}";
                // Lower-casing lets "Google", "GOOGLE" and "google" reach the same case.
                switch (loginProvider.ToLower())
                {
                    case "twitter":
                        img = "twitter_35.png";
                        break;
                    case "facebook":
                        img = "facebook_35.png";
                        break;
                    case "yahoo":
                        img = "yahoo_35.png";
                        break;
                    case "google":
                        img = "google_35.png";
                        break;
                    case "linkedin":
                        img = "linkedin_35.png";
                        break;
                    case "aol":
                        img = "aol_35.png";
                        break;
                    case "orkut":
                        img = "orkut_35.png";
                        break;
                }

                // An unmatched provider leaves img empty, so the template is replaced by an empty
                // string rather than returned with its placeholder.
                if (img.IsNotNullAndNotEmpty())
                    imgPath = string.Format(imgPath,img);
                else
                    imgPath = string.Empty;
            }
            return imgPath;
        }

        public static string GetDefailtProfilePicUrl()
        {
            return string.Empty;
        }
    }
}
