/*
 * Converts a managed AdRequest into a native request handle for the iOS ads plugin. BuildAdRequest
 * creates the handle through Externs and copies over keywords, test devices, extras and each
 * optional field that has a value. It then sets a request agent string and returns the pointer.
 */
namespace GoogleMobileAds.iOS
{
    using System;
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    internal class Utils
    {
        public Utils()
        {
        }

        // Helper method to transform AdRequest to an IntPtr to package marshalling.
        public static IntPtr BuildAdRequest(AdRequest request)
        {
            IntPtr requestPtr = Externs.GADUCreateRequest();
            foreach (string keyword in request.Keywords)
            {
                Externs.GADUAddKeyword(requestPtr, keyword);
            }

            foreach (string testDevice in request.TestDevices)
            {
                Externs.GADUAddTestDevice(requestPtr, testDevice);
            }

            // Nullable fields are sent only when they hold a value; the birthday goes over as
            // separate year, month and day integers.
            if (request.Birthday != null)
            {
                DateTime birthday = request.Birthday.GetValueOrDefault();
                Externs.GADUSetBirthday(requestPtr, birthday.Year, birthday.Month, birthday.Day);
            }

            if (request.Gender != null)
            {
                // Gender is sent as the integer value of its enum.
                Externs.GADUSetGender(requestPtr, (int)request.Gender.GetValueOrDefault());
            }

            if (request.TagForChildDirectedTreatment != null)
            {
                Externs.GADUTagForChildDirectedTreatment(
                    requestPtr, request.TagForChildDirectedTreatment.GetValueOrDefault());
            }

            foreach (KeyValuePair<string, string> pair in request.Extras)
            {
                Externs.GADUSetExtra(requestPtr, pair.Key, pair.Value);
            }

            Externs.GADUSetRequestAgent(requestPtr, "unity-3.0.0");
            return requestPtr;
        }
    }
}
