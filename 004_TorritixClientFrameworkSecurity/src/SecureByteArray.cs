using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Torritix.Client.Framework.Security;

/// <summary>
///    Object used to store, encrypt, and decrypt arbitrary blocks of bytes.
/// </summary>
[Serializable]
[SupportedOSPlatform("windows")]
public class SecureByteArray : IDisposable, ISerializable, IXmlSerializable
{
   private byte[] EncryptedData { get; set; }
   private byte[] Entropy { get; set; }
   private DataProtectionScope Scope { get; set; }

   /// <summary>
   ///    Default constructor.
   /// </summary>
   public SecureByteArray()
   {
      // LocalMachine scope lets any account on this machine decrypt; the overloads use the same
      // default.
      Scope = DataProtectionScope.LocalMachine;
   }

   /// <summary>
   ///    Constructor used to initialize a secure data block from an existing memory buffer.
   /// </summary>
   /// <param name="unencryptedData">Memory buffer containing unencrypted data.</param>
   public SecureByteArray(byte[] unencryptedData) : this(unencryptedData, null, DataProtectionScope.LocalMachine)
   {
   }

   /// <summary>
   ///    Constructor used to initialize a secure data block from an existing memory buffer.
   /// </summary>
   /// <param name="unencryptedData">Memory buffer containing unencrypted data.</param>
   /// <param name="entropy">
   ///    Additional bytes with which to increase security of encryption. Can be useful to
   ///    increase order of key length.
   /// </param>
   /// <param name="scope">
   ///    Determines whether the encrypted data should be encrypted for current user only or current machine.
   /// </param>
   public SecureByteArray(
      byte[] unencryptedData,
      byte[] entropy,
      DataProtectionScope scope = DataProtectionScope.LocalMachine)
   {
      if (unencryptedData == null)
      {
         throw new ArgumentNullException(nameof(unencryptedData));
      }

      Entropy = entropy;
      Scope = scope;

      unsafe
      {
         // Pinning keeps the plaintext at a single address during protection, so clearing it
         // afterwards wipes the only copy this array holds.
         fixed (byte* fixedBuffer = unencryptedData)
         {
            EncryptedData = ProtectedData.Protect(unencryptedData, Entropy, Scope);
            // The caller's buffer is zeroed on return; callers must not expect to reuse their
            // plaintext.
            Array.Clear(unencryptedData, 0, unencryptedData.Length);
         }
      }
   }

   /// <summary>
   ///    Copy Constructor
   /// </summary>
   /// <param name="copyObj">Instance from which to copy data.</param>
   public SecureByteArray(SecureByteArray copyObj)
   {
      Copy(copyObj);
   }

   /// <summary>
   /// Deserialization constructor.
   /// </summary>
   /// <param name="info"></param>
   /// <param name="context"></param>
   protected SecureByteArray(SerializationInfo info, StreamingContext context)
   {
      // A mismatched runtime type leaves every field at its default instead of throwing, including
      // a Scope value of 0.
      if (info == null || info.ObjectType != typeof(SecureByteArray))
      {
         return;
      }

      Scope = (DataProtectionScope)info.GetValue("Scope", typeof(DataProtectionScope));

      // Entropy and EncryptedData are written only when non-null, so a missing entry is read back
      // as null.
      try
      {
         Entropy = (byte[])info.GetValue("Entropy", typeof(byte[]));
      }
      catch (SerializationException)
      {
         Entropy = null;
      }

      try
      {
         EncryptedData = (byte[])info.GetValue("EncryptedData", typeof(byte[]));
      }
      catch (SerializationException)
      {
         EncryptedData = null;
      }
   }

   /// <summary>
   ///    Destructor
   /// </summary>
   ~SecureByteArray()
   {
      Dispose(false);
   }

   /// <summary>
   /// Copies are deep, so disposing the source, which zeroes its arrays, does not alter this
   /// instance. A null source is ignored.
   /// </summary>
   internal void Copy(SecureByteArray copyObj)
   {
      if (copyObj == null)
      {
         return;
      }

      Scope = copyObj.Scope;

      if (copyObj.Entropy != null)
      {
         Entropy = new byte[copyObj.Entropy.Length];
         copyObj.Entropy.CopyTo(Entropy, 0);
      }

      if (copyObj.EncryptedData != null)
      {
         EncryptedData = new byte[copyObj.EncryptedData.Length];
         copyObj.EncryptedData.CopyTo(EncryptedData, 0);
      }
   }

   /// <summary>
   /// Serializer backend.
   /// </summary>
   /// <param name="info"></param>
   /// <param name="context"></param>
   public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
   {
      if (info == null || info.ObjectType != typeof(SecureByteArray))
      {
         return;
      }

      info.AddValue("Scope", Scope);

      if (Entropy != null)
      {
         info.AddValue("Entropy", Entropy);
      }

      if (EncryptedData != null)
      {
         info.AddValue("EncryptedData", EncryptedData);
      }
   }

   public override int GetHashCode()
   {
      return EncryptedData == null
         ? Scope.GetHashCode()
         : unchecked((EncryptedData.Length * 397) ^ Scope.GetHashCode());
   }

   public override bool Equals(object obj)
   {
      if (obj == null)
      {
         return false;
      }

      if (obj is not SecureByteArray test)
      {
         return false;
      }

      //Compare cypher data
      if ((EncryptedData == null
              ? test.EncryptedData == null
              : test.EncryptedData != null && EncryptedData.SequenceEqual(test.EncryptedData)) &&
          Scope.Equals(test.Scope))
      {
         if (Entropy != null && test.Entropy != null)
         {
            return Entropy.SequenceEqual(test.Entropy);
         }

         if (Entropy == null && test.Entropy == null)
         {
            return true;
         }
      }

      return false;
   }

   /// <summary>
   /// Dispose object.
   /// </summary>
   public void Dispose()
   {
      Dispose(true);
      GC.SuppressFinalize(this);
   }

   /// <summary>
   /// Converts the encrypted data to a PinnedArray.
   /// </summary>
   /// <param name="scope">Determines whether the encrypted data should be decrypted for current user only or current machine.</param>
   /// <returns>PinnedArray containing decrypted data.</returns>
   public PinnedArray<byte> ToDecryptedBytes(DataProtectionScope scope = DataProtectionScope.LocalMachine)
   {
      // The scope argument is independent of the stored Scope; unprotecting with a scope other
      // than the one used to protect fails. The caller owns and must dispose the result.
      return new PinnedArray<byte>(ProtectedData.Unprotect(EncryptedData, Entropy, scope));
   }

   private void Dispose(bool disposing)
   {
      // The finalizer path does nothing; the arrays are zeroed only through an explicit Dispose.
      if (!disposing)
      {
         return;
      }

      // dispose managed resources.
      if (EncryptedData != null)
      {
         Array.Clear(EncryptedData, 0, EncryptedData.Length);
         EncryptedData = null;
      }

      if (Entropy != null)
      {
         Array.Clear(Entropy, 0, Entropy.Length);
         Entropy = null;
      }
   }

   public virtual XmlSchema GetSchema()
   {
      return null;
   }

   public virtual void ReadXml(XmlReader reader)
   {
      if (reader == null || reader.NodeType != XmlNodeType.Element)
      {
         return;
      }

      // An unparseable scope attribute falls back to the enum's default value with no error.
      Enum.TryParse(reader.GetAttribute("scope"), out DataProtectionScope scopeEle);
      Scope = scopeEle;

      int entLen;
      var entStatus = int.TryParse(reader.GetAttribute("el"), out entLen);

      int cryLen;
      var cryStatus = int.TryParse(reader.GetAttribute("dl"), out cryLen);

      var readerSub = reader.ReadSubtree();
      while (readerSub.Read())
      {
         if (readerSub.NodeType != XmlNodeType.Element)
         {
            continue;
         }

         // The length attributes size the buffers; base64 content longer than the declared length
         // is cut off, and a length of 0 skips the element.
         if (entStatus && entLen > 0 &&
             string.Compare(readerSub.Name, "entropy", StringComparison.InvariantCulture) == 0)
         {
            byte[] entBytes = new byte[entLen];
            readerSub.ReadElementContentAsBase64(entBytes, 0, entLen);
            Entropy = entBytes;
         }

         if (cryStatus && cryLen > 0 &&
             string.Compare(readerSub.Name, "encryptedData", StringComparison.InvariantCulture) == 0)
         {
            byte[] cryBytes = new byte[cryLen];
            readerSub.ReadElementContentAsBase64(cryBytes, 0, cryLen);
            EncryptedData = cryBytes;
         }
      }

      readerSub.Close();
      reader.Read();
   }

   public virtual void WriteXml(XmlWriter writer)
   {
      if (writer == null)
      {
         return;
      }

      // Lengths are written as attributes so ReadXml can allocate the buffers before decoding the
      // base64.
      writer.WriteAttributeString("scope", Scope.ToString());

      int entlen = Entropy == null ? 0 : Entropy.Length;
      int cryLen = EncryptedData == null ? 0 : EncryptedData.Length;

      writer.WriteAttributeString("el", entlen.ToString());
      writer.WriteAttributeString("dl", cryLen.ToString());

      if (Entropy != null)
      {
         writer.WriteStartElement("entropy");
         writer.WriteBase64(Entropy, 0, Entropy.Length);
         writer.WriteEndElement();
      }

      if (EncryptedData != null)
      {
         writer.WriteStartElement("encryptedData");
         writer.WriteBase64(EncryptedData, 0, EncryptedData.Length);
         writer.WriteEndElement();
      }
   }
}
