/*
 * Encrypts and decrypts byte arrays with AES-128 in CBC mode with PKCS7 padding, using a key built
 * from the device's unique identifier, so decryption needs the same identifier. Encrypt puts a
 * fresh random IV in front of the ciphertext, and Decrypt reads it back before decrypting the
 * rest.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class Aes
{
	// データを暗号化する
	public static byte []Encrypt(byte[] bytes)
	{
	    AesManaged aes = createAes();
	    
	    byte[] iv = aes.IV;
	    ICryptoTransform encryptor = aes.CreateEncryptor();
	    
	    MemoryStream outStream = new MemoryStream();
	    // The IV is written unencrypted as the first 16 bytes because createAes makes a new random
	    // one on each call.
	    outStream.Write(iv, 0, 16);
	    
	    var encCryptStream = new CryptoStream(outStream, encryptor, CryptoStreamMode.Write);
	    encCryptStream.Write(bytes, 0, bytes.Length);
	    
	    // Closing the CryptoStream flushes the final padded block, and ToArray still works on the
	    // closed MemoryStream.
	    encCryptStream.Close();
	    encryptor.Dispose();
	    outStream.Close();
		
		return outStream.ToArray();
	}

	// データを復号する
	public static byte []Decrypt(byte[] bytes)
	{
		var aes = createAes();
		
	    var iv = aes.IV;
	    var inStream = new MemoryStream(bytes);
	    
	    // Replaces the generated IV with the 16-byte prefix; the loop below continues from offset
	    // 16.
	    inStream.Read(iv, 0, 16);
	    aes.IV = iv;
	    var decryptor = aes.CreateDecryptor();
	    
	    var decOutStream = new MemoryStream();
	    
	    var decCryptStream = new CryptoStream(decOutStream, decryptor, CryptoStreamMode.Write);
	    
	    byte[] readBytes = new byte[1024];
	    int readSize;
	    while ((readSize = inStream.Read(readBytes, 0, readBytes.Length)) > 0)
	    {
	        decCryptStream.Write(readBytes, 0, readSize);
	    }
	
	    inStream.Close();
	    decCryptStream.Close();
	    decryptor.Dispose();
	    decOutStream.Close();
	
	    return decOutStream.ToArray();
	}
	
	private static AesManaged createAes()
	{
	    var aes = new AesManaged();
	    aes.BlockSize = 128;
	    aes.KeySize = 128;
	    aes.Mode = CipherMode.CBC;
	    aes.Padding = PaddingMode.PKCS7;
	    
	    aes.GenerateIV();
	
	    var ident = SystemInfo.deviceUniqueIdentifier;
	    var baseBytes = Encoding.UTF8.GetBytes(ident);
	    // The key is the first 16 UTF-8 bytes of the identifier, zero-filled when it is shorter;
	    // e.g. a 10-byte identifier leaves bytes 10 to 15 as 0.
	    var key = new byte[16];
	    for(int i = 0; i < 16; i++)
	    {
	        if (i < baseBytes.Length)
	        {
	            key[i] = baseBytes[i];
	        }
	        else
	        {
	            key[i] = 0;
	        }
	    }
	
	    aes.Key = key;
	
	    return aes;
	}
}
