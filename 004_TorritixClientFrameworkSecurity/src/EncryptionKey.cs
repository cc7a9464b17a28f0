using System;
using System.Runtime.Serialization;
using System.Runtime.Versioning;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// The key bytes are held only inside a SecureByteArray, and disposing this key zeroes them.
/// </summary>
[Serializable]
[SupportedOSPlatform("windows")]
public class EncryptionKey : IDisposable, ISerializable
{
   /// <summary>
   /// Unique instance id.
   /// </summary>
   public long Iid { get; set; }

   /// <summary>
   /// Key management service determined type.
   /// </summary>
   public int KeyType { get; set; }

   /// <summary>
   /// Secure byte array.
   /// </summary>
   public SecureByteArray Data { get; set; }

   public EncryptionKey()
   {
   }

   /// <summary>
   /// Copy constructor.
   /// </summary>
   /// <param name="key">Instance from which to copy.</param>
   public EncryptionKey(EncryptionKey key)
   {
      // A null key throws at this point; a null Data produces a SecureByteArray with no encrypted
      // data.
      Iid = key.Iid;
      KeyType = key.KeyType;
      // Deep copy, so the copy outlives disposal of the source key.
      Data = new SecureByteArray(key.Data);
   }

   /// <summary>
   /// Destructor.
   /// </summary>
   ~EncryptionKey()
   {
      Dispose(false);
   }

   /// <summary>
   /// Dispose instance.
   /// </summary>
   public void Dispose()
   {
      Dispose(true);
      GC.SuppressFinalize(this);
   }

   /// <summary>
   /// Internal disposal operation.
   /// </summary>
   /// <param name="disposing"></param>
   protected virtual void Dispose(bool disposing)
   {
      if (!disposing)
      {
         return;
      }

      // Data is released only on explicit Dispose, never on the finalizer path.
      Data?.Dispose();
      Data = null;
   }

   /// <summary>
   /// Standard serializer.
   /// </summary>
   /// <param name="info"></param>
   /// <param name="context"></param>
   public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
   {
      if (info == null || info.ObjectType != typeof(EncryptionKey))
      {
         return;
      }

      info.AddValue("Iid", Iid);
      info.AddValue("KeyType", KeyType);
      // Data is serialized through its own GetObjectData, which writes the DPAPI ciphertext and
      // never the plaintext.
      info.AddValue("Data", Data);
   }

   /// <summary>
   /// Standard deserialization constructor.
   /// </summary>
   /// <param name="info"></param>
   /// <param name="context"></param>
   protected EncryptionKey(SerializationInfo info, StreamingContext context)
   {
      if (info == null || info.ObjectType != typeof(EncryptionKey))
      {
         return;
      }

      Iid = (long)info.GetValue("Iid", typeof(long));
      KeyType = (int)info.GetValue("KeyType", typeof(int));
      Data = (SecureByteArray)info.GetValue("Data", typeof(SecureByteArray));
   }
}
