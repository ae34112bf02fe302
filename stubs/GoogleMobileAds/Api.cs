// Stand-in for the Google Mobile Ads plug-in's request, size, position and event argument types
// (GoogleMobileAds.Api), as AdsManageur.cs and src/GoogleMobileAds/Common/ use them.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An ad request: its keywords and whether it is tagged for child-directed treatment.
    /// </summary>
    public class AdRequest
    {
        public readonly List<string> Keywords = new List<string>();
        public bool TagForChildDirectedTreatment;

        public class Builder
        {
            private readonly AdRequest _request = new AdRequest();

            public Builder AddKeyword(string keyword)
            {
                _request.Keywords.Add(keyword);
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                _request.TagForChildDirectedTreatment = tagForChildDirectedTreatment;
                return this;
            }

            public AdRequest Build()
            {
                return _request;
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public int Width;
        public int Height;

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition
    {
        Top = 0,
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
