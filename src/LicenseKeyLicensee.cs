using System;

namespace iTextSharp.license
{
    /// <summary>
    /// Class containing information about license's licensee.
    /// </summary>
    public class LicenseKeyLicensee
    {
        /// <summary>Name of licensee</summary>
        private String name;
        /// <summary>E-mail of licensee</summary>
        private String email;
        /// <summary>Company of licensee</summary>
        private String company;
        /// <summary>Expiration day of licensee's info</summary>
        private DateTime expire;
        /// <summary>License's key</summary>
        private String key;
        /// <summary>Producer line</summary>
        private String producerLine;
        /// <summary>Comment</summary>
        private String comment;

        /// <summary>
        /// Accepts licensee's name, email and company.
        /// </summary>
        /// <param name="name"> Name of licensee</param>
        /// <param name="email"> E-mail of licensee</param>
        /// <param name="company"> Company of licensee</param>
        /// <param name="expire"> Expiration day of licensee's info</param>
        public LicenseKeyLicensee(String name, String email, String company, DateTime expire) : this(name, email, company, expire, null, null, null) { }
        /// <summary>
        /// Accepts licensee's name, email and company and license's key.
        /// </summary>
        /// <param name="name"> Name of licensee</param>
        /// <param name="email"> E-mail of licensee</param>
        /// <param name="company"> Company of licensee</param>
        /// <param name="expire"> Expiration day of licensee's info</param>
        /// <param name="key"> License's key</param>
        public LicenseKeyLicensee(String name, String email, String company, DateTime expire, String key) : this(name, email, company, expire, key, null, null) { }
        /// <summary>
        /// Accepts licensee's name, email and company and license's key and producer line.
        /// </summary>
        /// <param name="name"> Name of licensee</param>
        /// <param name="email"> E-mail of licensee</param>
        /// <param name="company"> Company of licensee</param>
        /// <param name="expire"> Expiration day of licensee's info</param>
        /// <param name="key"> License's key</param>
        /// <param name="producerline"> Producer line</param>
        public LicenseKeyLicensee(String name, String email, String company, DateTime expire, String key, String producerline) : this(name, email, company, expire, key, producerline, null) { }
        /// <summary>
        /// Accepts licensee's name, email and company and license's key and producer line and comment.
        /// </summary>
        /// <param name="name"> Name of licensee</param>
        /// <param name="email"> E-mail of licensee</param>
        /// <param name="company"> Company of licensee</param>
        /// <param name="expire"> Expiration day of licensee's info</param>
        /// <param name="key"> License's key</param>
        /// <param name="producerline"> Producer line</param>
        /// <param name="comment"> Comment</param>
        public LicenseKeyLicensee(String name, String email, String company, DateTime expire, String key, String producerline, String comment)
        {
            this.name = (name == null) ? "" : name;
            this.email = (email == null) ? "" : email;
            this.company = (company == null) ? "" : company;
            this.expire = expire;
            this.key = (key == null) ? "" : key;
            this.producerLine = (producerline == null) ? "" : producerline;
            this.comment = comment == null ? "" : comment;
        }

        /// <summary>Gets name of licensee</summary>
        /// <returns> Name of licensee</returns>
        public virtual String GetName()
        {
            return name;
        }

        /// <summary>Gets email of licensee</summary>
        /// <returns> E-mail of licensee</returns>
        public virtual String GetEmail()
        {
            return email;
        }

        /// <summary>Gets company of licensee</summary>
        /// <returns> Company of licensee</returns>
        public virtual String GetCompany()
        {
            return company;
        }

        /// <summary>Gets expiration day of licensee's info</summary>
        /// <returns> Expiration day of licensee's info</returns>
        public virtual DateTime GetExpire()
        {
            return expire;
        }

        /// <summary>Gets license's key</summary>
        /// <returns> License's key</returns>
        public virtual String GetKey()
        {
            return key;
        }

        /// <summary>Gets producer line</summary>
        /// <returns> Producer line</returns>
        public virtual String GetProducerLine()
        {
            return producerLine;
        }

        /// <summary>Gets comment</summary>
        /// <returns> Comment</returns>
        public virtual String GetComment()
        {
            return comment;
        }

    }
}
