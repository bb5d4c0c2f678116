/*
 * Encrypts and decrypts one element of an XmlDocument in place, using the XML Encryption classes
 * and a fixed symmetric Rijndael key set in the constructor. Encrypt replaces the first element
 * with a given tag with an EncryptedData element. Decrypt turns the first EncryptedData element
 * back into plaintext, which s_strReadSecurityString depends on.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace LibComputeTJB
{
    public class XmlMD5
    { 
        private RijndaelManaged Key = new RijndaelManaged(); 
        public XmlMD5() 
        { 
            //加密的字符串必须为16位
            byte[] KeyBytes = System.Text.Encoding.Unicode.GetBytes("KEY_PLACEHOLDER0"); 
            // Encoding.Unicode gives two bytes per character, so the key size in bits is 16 times
            // the string's length. Encrypt maps 128, 192 or 256 bits to the matching AES URI.
            Key.Key = KeyBytes; 
        } 

        public void Encrypt(XmlDocument Doc, string ElementName) 
        { 
            XmlElement Element = Doc.GetElementsByTagName(ElementName)[0] as XmlElement; 
            EncryptedXml exml = new EncryptedXml(); 
            byte[] encryptedElement = exml.EncryptData(Element, Key, false); 
            EncryptedData edata = new EncryptedData(); 
            edata.Type = EncryptedXml.XmlEncElementUrl; 
            string encryptionMethod = null; 

            if (Key != null) 
            { 
                switch (Key.KeySize) 
                { 
                    case 128: 
                        encryptionMethod = EncryptedXml.XmlEncAES128Url; 
                        break; 
                    case 192: 
                        encryptionMethod = EncryptedXml.XmlEncAES192Url; 
                        break; 
                    case 256: 
                        encryptionMethod = EncryptedXml.XmlEncAES256Url; 
                        break; 
                } 
            } 


            edata.EncryptionMethod = new EncryptionMethod(encryptionMethod); 
            edata.CipherData.CipherValue = encryptedElement; 

            // Passing false replaces the whole element, tags included, not just its content.
            EncryptedXml.ReplaceElement(Element, edata, false); 
        } 

        public void Decrypt(XmlDocument Doc) 
        { 
            XmlElement encryptedElement = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement; 

            EncryptedData edata = new EncryptedData(); 
            edata.LoadXml(encryptedElement); 

            EncryptedXml exml = new EncryptedXml(); 

            byte[] rgbOutput = exml.DecryptData(edata, Key); 
            // Only the first EncryptedData element is handled; a document without one throws from
            // LoadXml.
            exml.ReplaceData(encryptedElement, rgbOutput); 
        } 
    } 
}
