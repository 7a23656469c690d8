using System;

namespace iTextSharp.license
{
    /// <summary>
    /// Class containing information about product covered by licence.
    /// </summary>
    public class LicenseKeyProduct
    {

        /// <summary>Name of product</summary>
        private String productName;

        /// <summary>Product's major version</summary>
        private int majorVersion;

        /// <summary>Product's minor version</summary>
        private int minorVersion;

        ///<summary>Product's type</summary>
        private String type;

        /// <summary>Expiration day of licensee's info</summary>
        private DateTime expire;

        /// <summary>Platform</summary>
        private String platform;

        /// <summary>Features covered by licence</summary>
        private LicenseKeyProductFeature[] productFeatures;

        /// <summary>
        /// Accepts all informations about product.
        /// </summary>
        /// <param name="productName"> Name of product</param>
        /// <param name="majorVersion">Product's major version</param>
        /// <param name="minorVersion">Product's minor version</param>
        /// <param name="type">Product's type</param>
        /// <param name="expire">Expiration day of licensee's info</param>
        /// <param name="platform">Platform</param>
        /// <param name="productFeatures">Features covered by licence</param>
        public LicenseKeyProduct(String productName, int majorVersion, int minorVersion, String type, DateTime expire, String platform, LicenseKeyProductFeature[] productFeatures)
        {
            this.productName = productName;
            this.majorVersion = majorVersion;
            this.minorVersion = minorVersion;
            this.type = type;
            this.expire = expire;
            this.platform = platform;
            this.productFeatures = productFeatures;
        }

        /// <summary>
        /// Accepts all informations about product with undefined minor version (-1).
        /// </summary>
        /// <param name="productName"> Name of product</param>
        /// <param name="majorVersion">Product's major version</param>
        /// <param name="type">Product's type</param>
        /// <param name="expire">Expiration day of licensee's info</param>
        /// <param name="platform">Platform</param>
        /// <param name="productFeatures">Features covered by licence</param>
        public LicenseKeyProduct(String productName, int majorVersion, String type, DateTime expire, String platform, LicenseKeyProductFeature[] productFeatures) : this(productName, majorVersion, -1, type, expire, platform, productFeatures) { }

        /// <summary>
        /// Accepts all informations about product that is trial.
        /// </summary>
        /// <param name="productName"> Name of product</param>
        /// <param name="majorVersion">Product's major version</param>
        /// <param name="minorVersion">Product's minor version</param>
        /// <param name="productFeatures">Features covered by licence</param>
        public LicenseKeyProduct(String productName, int majorVersion, int minorVersion, LicenseKeyProductFeature[] productFeatures) : this(productName, majorVersion, minorVersion, "", DateTime.Now, "C#", productFeatures) { }

        /// <summary>
        /// Accepts all informations about product with undefined minor version and that is trial.
        /// </summary>
        /// <param name="productName"> Name of product</param>
        /// <param name="majorVersion">Product's major version</param>
        /// <param name="productFeatures">Features covered by licence</param>
        public LicenseKeyProduct(String productName, int majorVersion, LicenseKeyProductFeature[] productFeatures) : this(productName, majorVersion, "", DateTime.Now, "C#", productFeatures) { }

        /// <summary>Gets name of product</summary>
        /// <returns>Name of product</returns>
        public virtual String GetProductName()
        {
            return productName;
        }

        /// <summary>Gets product's major version</summary>
        /// <returns>Product's major version</returns>
        public virtual int GetMajorVersion()
        {
            return majorVersion;
        }

        /// <summary>Gets product's minor version</summary>
        /// <returns>Product's minor version</returns>
        public virtual int GetMinorVersion()
        {
            return minorVersion;
        }

        /// <summary>Gets product's type</summary>
        /// <returns>Product's type</returns>
        public string GetType()
        {
            return type;
        }

        /// <summary>Gets expiration day of licensee's info</summary>
        /// <returns>Expiration day of licensee's info</returns>
        public virtual DateTime GetExpire()
        {
            return expire;
        }

        /// <summary>Gets platform for which product is permitted.</summary>
        /// <returns> Platform</returns>
        public virtual String GetPlatform()
        {
            return platform;
        }

        /// <summary>Gets features covered by licence</summary>
        /// <returns> Features covered by licence</returns>
        public virtual LicenseKeyProductFeature[] GetProductFeatures()
        {
            return productFeatures;
        }
    }
}
