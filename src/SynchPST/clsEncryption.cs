/*
 * EncryptString draws a fresh salt and IV and gets an encryption key and a MAC key from
 * DeriveKeys. It encrypts, then appends an HMAC over the salt, IV and cipher text. DecryptString
 * splits the same layout, derives the keys again from the stored salt, and checks the MAC before
 * it decrypts anything. Because the salt and IV are random, the same text and pass phrase give a
 * different result each time.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SynchPST
{
    /// <summary>
    /// Encrypts short strings (saved PST passwords) with a pass phrase: AES-256-CBC with a key
    /// derived from the pass phrase (PBKDF2, random salt), authenticated with HMAC-SHA256. The
    /// result is Base64 text of salt, IV, cipher text and MAC.
    /// </summary>
    public static class clsEncryption
    {
        /// <summary>
        /// The layout is salt 16, IV 16, cipher text, MAC 32 bytes. For example, 5 bytes of UTF-8
        /// text pad to 16 bytes of cipher text, 80 bytes in all, and 108 Base64 characters.
        /// </summary>
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int MacSize = 32;
        /// <summary>
        /// The derived keys depend on this count, so values saved with a different count no longer
        /// decrypt and come back as "".
        /// </summary>
        private const int Iterations = 10000;

        public static string EncryptString(string strPlainText, string strPassPhrase)
        {
            byte[] abySalt = new byte[SaltSize];
            byte[] abyIv = new byte[IvSize];
            using (RandomNumberGenerator myRandom = RandomNumberGenerator.Create())
            {
                myRandom.GetBytes(abySalt);
                myRandom.GetBytes(abyIv);
            }

            byte[] abyEncKey;
            byte[] abyMacKey;
            DeriveKeys(strPassPhrase, abySalt, out abyEncKey, out abyMacKey);

            byte[] abyCipher;
            using (Aes myAes = Aes.Create())
            using (ICryptoTransform myEncryptor = myAes.CreateEncryptor(abyEncKey, abyIv))
            {
                // Null encrypts like "". Even empty text yields one full 16-byte padding block, so
                // the cipher text is never empty.
                byte[] abyPlain = Encoding.UTF8.GetBytes(strPlainText ?? "");
                abyCipher = myEncryptor.TransformFinalBlock(abyPlain, 0, abyPlain.Length);
            }

            using (MemoryStream myStream = new MemoryStream())
            {
                myStream.Write(abySalt, 0, abySalt.Length);
                myStream.Write(abyIv, 0, abyIv.Length);
                myStream.Write(abyCipher, 0, abyCipher.Length);
                byte[] abyMac;
                using (HMACSHA256 myHmac = new HMACSHA256(abyMacKey))
                {
                    // The MAC covers everything written so far and is computed before it is
                    // appended; DecryptString hashes exactly these bytes.
                    abyMac = myHmac.ComputeHash(myStream.ToArray());
                }
                myStream.Write(abyMac, 0, abyMac.Length);
                return Convert.ToBase64String(myStream.ToArray());
            }
        }

        /// <summary>
        /// The plain text, or "" for null, empty or anything that doesn't decrypt with this pass
        /// phrase.
        /// </summary>
        public static string DecryptString(string strCipherText, string strPassPhrase)
        {
            if (string.IsNullOrEmpty(strCipherText))
            {
                return "";
            }
            try
            {
                byte[] abyAll = Convert.FromBase64String(strCipherText);
                // A valid value needs at least one whole cipher block and no partial block. 80
                // decoded bytes leave 16 and pass, while 64 leave 0 and 90 leave 26, and both are
                // rejected.
                int intCipherLength = abyAll.Length - SaltSize - IvSize - MacSize;
                if (intCipherLength <= 0 || intCipherLength % 16 != 0)
                {
                    return "";
                }

                byte[] abySalt = new byte[SaltSize];
                byte[] abyIv = new byte[IvSize];
                byte[] abyMac = new byte[MacSize];
                Buffer.BlockCopy(abyAll, 0, abySalt, 0, SaltSize);
                Buffer.BlockCopy(abyAll, SaltSize, abyIv, 0, IvSize);
                Buffer.BlockCopy(abyAll, abyAll.Length - MacSize, abyMac, 0, MacSize);

                byte[] abyEncKey;
                byte[] abyMacKey;
                DeriveKeys(strPassPhrase, abySalt, out abyEncKey, out abyMacKey);

                byte[] abyExpectedMac;
                using (HMACSHA256 myHmac = new HMACSHA256(abyMacKey))
                {
                    abyExpectedMac = myHmac.ComputeHash(abyAll, 0, abyAll.Length - MacSize);
                }
                // Every byte is compared and the differences are ORed together, so the loop takes
                // the same time wherever the first difference lies.
                int intDiff = 0;
                for (int i = 0; i < MacSize; i++)
                {
                    intDiff |= abyMac[i] ^ abyExpectedMac[i];
                }
                // A wrong pass phrase or altered data ends here with "", before any decryption is
                // tried.
                if (intDiff != 0)
                {
                    return "";
                }

                using (Aes myAes = Aes.Create())
                using (ICryptoTransform myDecryptor = myAes.CreateDecryptor(abyEncKey, abyIv))
                {
                    byte[] abyPlain = myDecryptor.TransformFinalBlock(abyAll, SaltSize + IvSize, intCipherLength);
                    return Encoding.UTF8.GetString(abyPlain);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static void DeriveKeys(string strPassPhrase, byte[] abySalt, out byte[] abyEncKey, out byte[] abyMacKey)
        {
            // Both keys come from one PBKDF2 stream: the first 32 bytes are the AES-256 key and
            // the next 32 are the HMAC key. Swapping the two GetBytes calls would leave stored
            // values undecryptable.
            using (Rfc2898DeriveBytes myDerive = new Rfc2898DeriveBytes(strPassPhrase ?? "", abySalt, Iterations))
            {
                abyEncKey = myDerive.GetBytes(32);
                abyMacKey = myDerive.GetBytes(32);
            }
        }
    }
}
