// Stand-in for the Google Mobile Ads plug-in's AdRequest: the keywords and test devices that an ad
// request carries, put together with AdRequest.Builder.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private readonly List<string> keywords;
        private readonly List<string> testDevices;

        private AdRequest(Builder builder)
        {
            keywords = new List<string>(builder.keywords);
            testDevices = new List<string>(builder.testDevices);
        }

        public class Builder
        {
            internal readonly List<string> keywords = new List<string>();
            internal readonly List<string> testDevices = new List<string>();

            public Builder AddKeyword(string keyword)
            {
                keywords.Add(keyword);
                return this;
            }

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(this);
            }
        }
    }
}
