using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

namespace iTextSharp.license
{

    /// <summary>
    /// This class works with license files (XML format) and validates licensees infos.
    /// </summary>
    public class LicenseKey
    {
        /// <summary>Encoding used for converting between string and byte[].</summary>
        public static System.Text.Encoding converter = System.Text.Encoding.UTF8;

        /// <summary>Public key extracted from certificate.</summary>
        private static RSAParameters publicKey = new RSAParameters();

        /// <summary>XML instance of currently loaded license file.</summary>
        private static XmlDocument XML = new XmlDocument { XmlResolver = null };

        /// <summary>Licensee's name of loaded license file. </summary>
        private static String licenseeName = "";

        /// <summary> Licensee's email of loaded license file. </summary>
        private static String licenseeEmail = "";

        /// <summary> Licensee's company of loaded license file. </summary>
        private static String licenseeCompany = "";

        /// <summary> Licensee's key of loaded license file. </summary>
        private static String licenseeKey = "";

        /// <summary> Licensee's producer line of loaded license file. </summary>
        private static String licenseeProducerLine = "";

        /// <summary> Licensee's expire date of loaded license file. </summary>
        private static String licenseeExpire = null;

        /// <summary> Licensee's signature of loaded license file. </summary>
        private static String licenseeSignature = null;

        /// <summary> Informs if licensee is not expired. </summary>
        private static bool licenseeInfoValid = true;

        /// <summary>Name of license's root element</summary>
        public const System.String LICENSE_ELEMENT_NAME = "license";
        /// <summary>Name of license's issuer element</summary>
        public const System.String LICENSE_ISSUER = "issuer";
        /// <summary>Name of license's date element</summary>
        public const System.String LICENSE_DATE = "date";

        /// <summary>Name of license's licensee element</summary>
        public const System.String LICENSEE_ELEMENT_NAME = "licensee";
        /// <summary>Name of licensee's licensee name element</summary>
        public const System.String LICENSEE_NAME = "name";
        /// <summary>Name of licensee's email element</summary>
        public const System.String LICENSEE_EMAIL = "email";
        /// <summary>Name of licensee's licensee company element</summary>
        public const System.String LICENSEE_COMPANY = "company";
        /// <summary>Name of licensee's key element</summary>
        public const System.String LICENSEE_KEY = "key";
        /// <summary>Name of licensee's producer line element</summary>
        public const System.String LICENSEE_PRODUCER_LINE = "producer";
        /// <summary>Name of licensee's comment element</summary>
        public const System.String LICENSEE_COMMENT = "comment";
        /// <summary>Name of licensee's licensee expire attribute</summary>
        public const System.String LICENSEE_EXPIRE = "expire";
        /// <summary>Name of licensee's licensee signature element</summary>
        public const System.String LICENSEE_SIGNATURE = "signature";

        /// <summary>Name of license's license product element</summary>
        public const System.String PRODUCT_ELEMENT_NAME = "product";
        /// <summary>Name of product's name element</summary>
        public const System.String PRODUCT_NAME = "name";
        /// <summary>Name of product's license major element</summary>
        public const System.String PRODUCT_MAJOR = "major";
        /// <summary>Name of product's license minor element</summary>
        public const System.String PRODUCT_MINOR = "minor";
        /// <summary>Name of product's license type element</summary>
        public const System.String PRODUCT_TYPE = "type";
        /// <summary>Name of product's license expire element</summary>
        public const System.String PRODUCT_EXPIRE = "expire";
        /// <summary>Name of product's license platform element</summary>
        public const System.String PRODUCT_PLATFORM = "platform";
        /// <summary>Name of product's license signature element</summary>
        public const System.String PRODUCT_SIGNATURE = "signature";

        /// <summary>Name of product's license product feature element</summary>
        public const System.String FEATURE_ELEMENT_NAME = "feature";
        /// <summary>Name of product's license feature name element</summary>
        public const System.String FEATURE_NAME = "name";
        /// <summary>Name of product's license feature version element</summary>
        public const System.String FEATURE_VERSION = "version";

        /// <summary> Format of dates used in license file. </summary>
        public const System.String template = "yyyy-MM-dd";

        /// <summary>
        /// Accepts input stream with license file. This method use default certificate of product.
        /// </summary>
        /// <param name="licenseIs">stream with license file.</param>
        public static void LoadLicenseFile(Stream licenseIs)
        {
            LoadLicenseFile(licenseIs, Assembly.GetExecutingAssembly().GetManifestResourceStream("itextsharp.licensekey.iTextSharp.itext.cer"));
        }

        /// <summary>
        /// Accepts path to license file. This method use default certificate of product.
        /// </summary>
        /// <param name="pathToLicFile">path to lic file. </param>
        public static void LoadLicenseFile(String pathToLicFile)
        {
            Stream certificateIs = Assembly.GetExecutingAssembly().GetManifestResourceStream("itextsharp.licensekey.iTextSharp.itext.cer");
            using (FileStream fs = File.OpenRead(pathToLicFile))
            {
                try
                {
                    LoadLicenseFile(fs, certificateIs);
                }
                catch (FileNotFoundException ex)
                {
                    throw new LicenseKeyException(string.Empty, ex);
                }
            }
            return;
        }
        /// <summary>
        /// Accepts input stream with license file and input stream with certificate.
        /// This method load license file and extracts public key from certificate.
        /// </summary>
        /// <param name="licenseIs">stream with license file.</param>
        /// <param name="certificateIs">input certificate.</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void LoadLicenseFile(Stream licenseIs, Stream certificateIs)
        {
            //Read byte from input stream
            try
            {
                XML.Load(licenseIs);

                //Read X509 certificate from file to extract public key from it
                if (certificateIs == null)
                    throw new LicenseKeyException("Certificate not found.", null);
                List<byte> certificatesBytes = new List<byte>();
                for (int b = certificateIs.ReadByte(); b != -1; b = certificateIs.ReadByte())
                {
                    certificatesBytes.Add((byte)b);
                }

                X509Certificate2 cert = new X509Certificate2(certificatesBytes.ToArray());
                RSACryptoServiceProvider rsaProvider = cert.PublicKey.Key as RSACryptoServiceProvider;
                publicKey = rsaProvider.ExportParameters(false);
            }
            catch (LicenseKeyException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new LicenseKeyException("Invalid public key.", e);
            }

            licenseeName = "";
            licenseeEmail = "";
            licenseeCompany = "";
            licenseeKey = "";
            licenseeProducerLine = "";
            licenseeExpire = null;
            licenseeSignature = null;
            licenseeInfoValid = true;

            // Let's initialize licensee's values
            XmlElement rootElement = XML.DocumentElement;
            XmlNodeList nodes = rootElement.GetElementsByTagName(LICENSEE_ELEMENT_NAME);
            if (nodes != null && nodes.Count == 1)
            {
                XmlElement licenseeElement = (XmlElement)nodes.Item(0);
                nodes = licenseeElement.GetElementsByTagName(LICENSEE_NAME);
                if (nodes != null && nodes.Count == 1)
                {
                    licenseeName = nodes.Item(0).InnerText;
                }

                nodes = licenseeElement.GetElementsByTagName(LICENSEE_EMAIL);
                if (nodes != null && nodes.Count == 1)
                {
                    licenseeEmail = nodes.Item(0).InnerText;
                }
                else
                {
                    throw new LicenseKeyException("Licensee element does not contain email.", null);
                }

                nodes = licenseeElement.GetElementsByTagName(LICENSEE_COMPANY);
                if (nodes != null && nodes.Count == 1)
                {
                    licenseeCompany = nodes.Item(0).InnerText;
                }
                nodes = licenseeElement.GetElementsByTagName(LICENSEE_KEY);
                if (nodes != null && nodes.Count == 1)
                {
                    licenseeKey = nodes.Item(0).InnerText;
                }
                nodes = licenseeElement.GetElementsByTagName(LICENSEE_PRODUCER_LINE);
                if (nodes != null && nodes.Count == 1)
                {
                    licenseeProducerLine = nodes.Item(0).InnerText;
                }
                licenseeExpire = licenseeElement.GetAttribute(LICENSEE_EXPIRE);
                licenseeSignature = licenseeElement.GetElementsByTagName(LICENSEE_SIGNATURE).Item(0).InnerText;
                try
                {
                    if (DateTime.ParseExact(licenseeExpire, template, null).CompareTo(DateTime.Now) < 0)
                        throw new LicenseKeyException("License expired.", null);
                }
                catch (Exception e)
                {
                    licenseeInfoValid = false;
                }
            }
            else
            {
                throw new LicenseKeyException("Licensee element was not found.", null);
            }

            CheckLicense();
        }

        /// <summary>
        /// Returns array where are stored all informations about licensee. If some informations is not available, empty String is stored.
        /// </summary>
        /// <returns> Array where are stored all informations about licensee. Order of items is this: Name, Email, Company, Key, ProducerLine, EncodedEmail.</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string[] GetLicenseeInfo()
        {
            if (licenseeInfoValid)
            {
                String encodedEmail = null;
                if (!String.IsNullOrEmpty(licenseeEmail))
                {
                    encodedEmail = licenseeEmail.Substring(0, 1) + Convert.ToBase64String(LicenseKey.converter.GetBytes(licenseeEmail));
                }
                return new string[] { licenseeName, licenseeEmail, licenseeCompany, licenseeKey, licenseeProducerLine, encodedEmail };
            }
            throw new LicenseKeyException("License expired.", null);
        }

        /// <summary>
        /// Returns true if loaded license is trial. If there is something wrong with key or with anything else,
        /// false is returned.
        /// </summary>
        /// <returns> true if loaded license is trial</returns>
        public static bool IsTrial()
        {
            try
            {
                String key = GetLicenseeInfo()[3];
                return (key == null || key.Trim().Length == 0);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if signature of licensee information is correct.
        /// </summary>
        /// <exception cref="LicenseKeyException"> if anything is wrong with license </exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void CheckLicense()
        {
            CheckLicense(null);
        }

        /// <summary>
        /// Checks if signature of licensee information is correct and if product with
        /// given name, version and features is allowed by loaded license file. Note, that
        /// orders of features is significant.
        /// </summary>
        /// <param name="product"> Product to be checked (may be null if only licensee
        /// information should be checked)</param>
        /// <exception cref="LicenseKeyException"> if anything is wrong with license </exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void CheckLicense(LicenseKeyProduct product)
        {
            if (XML.DocumentElement == null) throw new LicenseKeyException("License file not loaded.", null);
            try
            {
                // Verify licensee's data
                String signatureData = GetLicenseeSignatureString(licenseeName, licenseeEmail, licenseeCompany, licenseeExpire, licenseeKey, licenseeProducerLine);
                RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
                rsaProvider.ImportParameters(publicKey);
                if (!rsaProvider.VerifyData(LicenseKey.converter.GetBytes(signatureData), new SHA1CryptoServiceProvider(), Convert.FromBase64String(licenseeSignature)))
                    throw new LicenseKeyException("License file was corrupted.", null);

            }
            catch (LicenseKeyException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new LicenseKeyException("Signature was corrupted.", e);
            }
            // Check whether product is permitted
            if (product != null)
                CheckProduct(product, LicenseKey.licenseeEmail);

        }

        /// <summary>
        /// Checks product. Check whether product is permitted and whether signature
        /// is correct.
        /// </summary>
        /// <param name="product">Product to be checked.</param>
        /// <param name="email">Email to be checked (correct signature depends on correct email).</param>
        /// <exception cref="LicenseKeyException"> if anything is wrong with license </exception>
        private static void CheckProduct(LicenseKeyProduct product, String email)
        {
            XmlElement rootElement = XML.DocumentElement;
            XmlNodeList nodes = rootElement.GetElementsByTagName(PRODUCT_ELEMENT_NAME);
            bool productPermitted = false;
            if (nodes != null && nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (((XmlElement)nodes.Item(i)).GetAttribute(PRODUCT_NAME).Equals(product.GetProductName()))
                    {
                        LinkedList<string> featuresList = new LinkedList<string>();
                        productPermitted = true;
                        XmlElement productElement = (XmlElement)nodes.Item(i);
                        if (product.GetMajorVersion() != Int32.Parse(productElement.GetAttribute(PRODUCT_MAJOR)) ||
                            (productElement.GetAttribute(PRODUCT_MINOR).Length != 0 &&
                            product.GetMinorVersion() != Int32.Parse(productElement.GetAttribute(PRODUCT_MINOR))))
                            throw new LicenseKeyException("Product requires different version than contained in license file.", null);
                        if (!productElement.GetAttribute(PRODUCT_PLATFORM).Equals("any") &&
                            !productElement.GetAttribute(PRODUCT_PLATFORM).Equals(product.GetPlatform()))
                            throw new LicenseKeyException("Product requires different platform than contained in license file.", null);
                        String _signature;
                        DateTime _expire;
                        try
                        {
                            bool featuresFirst = false;
                            XmlNodeList features = productElement.GetElementsByTagName(FEATURE_ELEMENT_NAME);
                            _expire = DateTime.ParseExact(productElement.GetAttribute(PRODUCT_EXPIRE), template, null);
                            if (features != null && features.Count > 0)
                            {
                                featuresFirst = true;
                                for (int j = 0; j < features.Count; j++)
                                {
                                    featuresList.AddLast(((XmlElement)features.Item(j)).GetAttribute(FEATURE_NAME) + ((XmlElement)features.Item(j)).GetAttribute(FEATURE_VERSION));
                                }
                                foreach (LicenseKeyProductFeature feat in product.GetProductFeatures())
                                {
                                    bool found = false;
                                    for (int j = 0; j < features.Count; j++)
                                    {
                                        if (feat.GetFeatureName().Equals(((XmlElement)features.Item(j)).GetAttribute(FEATURE_NAME)))
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        featuresFirst = false;
                                        break;
                                    }
                                }

                            }

                            if (!featuresFirst && (product.GetProductFeatures().Length > 0))
                                throw new LicenseKeyException("One or more features was not found.", null);

                            _signature = productElement.GetElementsByTagName(PRODUCT_SIGNATURE).Item(0).InnerText;
                        }
                        catch (Exception e)
                        {
                            throw new LicenseKeyException(string.Empty, e);
                        }
                        try
                        {
                            String[] featuresArr = new String[featuresList.Count];
                            featuresList.CopyTo(featuresArr, 0);
                            String utfSignatureData = GetProductSignatureString(productElement.GetAttribute(PRODUCT_NAME),
                                                                   productElement.GetAttribute(PRODUCT_MAJOR),
                                                                   productElement.GetAttribute(PRODUCT_MINOR),
                                                                   productElement.GetAttribute(PRODUCT_TYPE),
                                                                   productElement.GetAttribute(PRODUCT_EXPIRE),
                                                                   productElement.GetAttribute(PRODUCT_PLATFORM), featuresArr, email);

                            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
                            rsaProvider.ImportParameters(publicKey);

                            if (_expire.CompareTo(DateTime.Now) < 0)
                                throw new LicenseKeyException("License expired.", null);

                            if (!rsaProvider.VerifyData(LicenseKey.converter.GetBytes(utfSignatureData), new SHA1CryptoServiceProvider(), Convert.FromBase64String(_signature)))
                                throw new LicenseKeyException("License file was corrupted.", null);
                        }
                        catch (LicenseKeyException e)
                        {
                            throw e;
                        }
                        catch (Exception e)
                        {
                            throw new LicenseKeyException("Signature was corrupted.", e);
                        }
                    }
                }
            }
            if (!productPermitted)
            {
                throw new LicenseKeyException("Product was not found.", null);
            }
        }

        /// <summary>Create string that is used for generating licensee's signature/summary.</summary>
        /// <param name="licensee">Instance of {@link LicenseKeyLicensee} class</param>
        /// <returns> String that can be used for generating signature</returns>
        public static String GetLicenseeSignatureString(LicenseKeyLicensee licensee)
        {
            return GetLicenseeSignatureString(licensee.GetName(), licensee.GetEmail(), licensee.GetCompany(), licensee.GetExpire().ToString(template), licensee.GetKey(), licensee.GetProducerLine());
        }

        /// <summary>Create string that is used for generating licensee's signature/summary.</summary>
        /// <param name="name">Licensee's name</param>
        /// <param name="email">Licensee's email</param>
        /// <param name="company">Licensee's company</param>
        /// <param name="expire">Licensee's expiration date</param>
        /// <param name="key">Licensee's key</param>
        /// <param name="producerLine">Licensee's producer line</param>
        /// <returns> String that can be used for generating signature</returns>
        private static String GetLicenseeSignatureString(String name, String email, String company, String expire, String key, String producerLine)
        {
            return "iTextRulez" + name + email + company + expire + key + producerLine;
        }

        /// <summary>Create string that is used for generating product's signature/summary.</summary>
        /// <param name="product">Instance of {@link LicenseKeyProduct} class</param>
        /// <param name="licensee">Instance of {@link LicenseKeyLicensee} class</param>
        /// <returns> String that can be used for generating signature</returns>
        public static String GetProductSignatureString(LicenseKeyProduct product, LicenseKeyLicensee licensee)
        {
            String minorV = (product.GetMinorVersion() == -1 ? "" : product.GetMinorVersion().ToString());
            LinkedList<String> featuresList = new LinkedList<String>();
            foreach (LicenseKeyProductFeature feat in product.GetProductFeatures())
            {
                featuresList.AddLast(feat.GetFeatureName() + feat.GetFeatureVersion());
            }
            String[] featuresArr = new String[featuresList.Count];
            featuresList.CopyTo(featuresArr, 0);
            return GetProductSignatureString(product.GetProductName(), "" + product.GetMajorVersion(), minorV, product.GetType(), product.GetExpire().ToString(template), product.GetPlatform(), featuresArr, licensee.GetEmail());
        }

        /// <summary>Create string that is used for generating product's signature/summary</summary>
        /// <param name="productName">Product's name</param>
        /// <param name="majorVersion">Product's major version</param>
        /// <param name="minorVersion">Product's minor version</param>
        /// <param name="type">Product's type</param>
        /// <param name="expire">Product's expire date</param>
        /// <param name="platform">Product's platform</param>
        /// <param name="features">Product's features</param>
        /// <param name="email">Licensee's email</param>
        /// <returns> String that can be used for generating signature</returns>
        private static String GetProductSignatureString(String productName, String majorVersion, String minorVersion, String type, String expire, String platform, String[] features, String email)
        {
            String result = "iTextRulez" + email + productName + majorVersion + minorVersion + type + expire + platform;
            foreach (String feat in features)
            {
                result += feat;
            }
            return result;
        }
    }
}
