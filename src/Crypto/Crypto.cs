using System;
using System.Security.Cryptography;
using System.Text;

namespace Crypto
{
    public class Crypto
    {
        // RSA encryption of the text with the public key given as RSA key XML; Base64 out.
        public string Encrypt(string text, string key)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(key);
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), false));
            }
        }
    }
}
