using System;

namespace iTextSharp.license
{
    /// <summary>
    /// Exception thrown by LicenseKey class.
    /// </summary>
    public class LicenseKeyException : Exception
    {
        /// <summary>Message constant</summary>
        public const System.String invalidPublicKeyMessage = "Invalid public key.";

        /// <summary>Message constant</summary>
        public const System.String noEmailMessage = "Licensee element does not contain email.";

        /// <summary>Message constant</summary>
        public const System.String noLicenseeElementMessage = "Licensee element was not found.";

        /// <summary>Message constant</summary>
        public const System.String featureNotFoundMessage = "One or more features was not found.";

        /// <summary>Message constant</summary>
        public const System.String corruptedSignatureMessage = "Signature was corrupted.";

        /// <summary>Message constant</summary>
        public const System.String corruptedLicenseFileMessage = "License file was corrupted.";

        /// <summary>Message constant</summary>
        public const System.String licenseExpiredMessage = "License expired.";

        /// <summary>Message constant</summary>
        public const System.String productNotFoundMessage = "Product was not found.";

        /// <summary>Message constant</summary>
        public const System.String signaruteDecodingErrorMessage = "Signature decoding error.";

        /// <summary>Message constant</summary>
        public const System.String wrongVersionMessage = "Product requires different version than contained in license file.";

        /// <summary>Message constant</summary>
        public const System.String licenseNotLoadedMessage = "License file not loaded.";

        /// <summary>Message constant</summary>
        public const System.String certificateNotFoundMessage = "Certificate not found.";

        /// <summary>Message constant</summary>
        public const System.String wrongPlatformMessage = "Product requires different platform than contained in license file.";

        /// <summary>
        /// Accepts message and original thrown exception.
        /// </summary>
        /// <param name="errmsg"> Error message</param>
        /// <param name="inner"> Original thrown exception</param>
        public LicenseKeyException(String errmsg, Exception inner) : base(errmsg, inner) { }
    }
}
