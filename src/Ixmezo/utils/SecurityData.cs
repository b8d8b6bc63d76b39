/*
 * Verifies an RSA SHA-1 signature over purchase data against a Base64-encoded public key. The key
 * is parsed with BouncyCastle and converted into .NET RSA parameters. Also computes a lowercase
 * hex SHA-1 digest of a UTF-8 string.
 */
using UnityEngine;
using Org.BouncyCastle.Security;
using System.Security.Cryptography;

namespace Ixmezo.utils{
	public class SecurityData{
		
		
		public static bool verifyPurchase( string publicKey_64 , string signedData, string signature) {
 
			Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters rap = (Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters) PublicKeyFactory.CreateKey(System.Convert.FromBase64String(publicKey_64));
			byte[] exponentArray = rap.Exponent.ToByteArray();
			byte[] modulusArray = rap.Modulus.ToByteArray();
			
			// BigInteger.ToByteArray returns big-endian two's complement, so a modulus with its
			// top bit set gains a leading zero byte. This loop counts leading zeros so they can be
			// stripped, because RSAParameters expects an unsigned modulus. For example, a 257-byte
			// array starting with 0x00 becomes 256 bytes.
			int padding = 0; 
			for(int i = 0; i < modulusArray.Length; i ++){ 
				if(modulusArray[i] == 0){ 
					padding ++;
				}else{ 
					break;
				}
			} 
			
			byte[] returnArray = new byte[modulusArray.Length - padding];
			System.Array.Copy(modulusArray, padding, returnArray, 0, modulusArray.Length - padding);
			
			RSAParameters rsaParameters = new RSAParameters();
			
			rsaParameters.Exponent = exponentArray;
			rsaParameters.Modulus = returnArray;
			
			RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider();
			cryptoServiceProvider.ImportParameters(rsaParameters);
			
			
			// signedData is hashed as ASCII bytes, while the signature is decoded from Base64. A
			// key that is not RSA makes the cast at the top throw.
			return cryptoServiceProvider.VerifyData(System.Text.Encoding.ASCII.GetBytes(signedData), "SHA1", System.Convert.FromBase64String(signature));

		}		
		public static string SHAstring (string str)
		{
			System.Text.UTF8Encoding ByteConverter = new System.Text.UTF8Encoding();
			byte[] b = ByteConverter.GetBytes(str);
			System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] hash = sha1.ComputeHash(b);

			// BitConverter yields pairs separated by dashes; removing the dashes and lowercasing
			// gives 40 hex characters.
			return System.BitConverter.ToString(hash).Replace("-", string.Empty) .ToLower() ;
		}

	}
}
