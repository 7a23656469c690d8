using System;

namespace iTextSharp.license
{
    /// <summary>
    /// Class containing information about feature covered by licence.
    /// </summary>
    public class LicenseKeyProductFeature
    {

        /// <summary>Feature's name</summary>
        private String featureName;

        /// <summary>Feature's version</summary>
        private int featureVersion;

        /// <summary>
        /// Accepts feature's name and version.
        /// </summary>
        /// <param name="featureName"> Feature's name</param>
        /// <param name="featureVersion"> Feature's version</param>
        public LicenseKeyProductFeature(String featureName, int featureVersion)
        {
            this.featureName = featureName;
            this.featureVersion = featureVersion;
        }

        /// <summary>Gets feature's name</summary>
        /// <returns> Feature's name</returns>
        public virtual String GetFeatureName()
        {
            return featureName;
        }

        /// <summary>Gets feature's version</summary>
        /// <returns> Feature's version</returns>
        public virtual int GetFeatureVersion()
        {
            return featureVersion;
        }
    }
}
