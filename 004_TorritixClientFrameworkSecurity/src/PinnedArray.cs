using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Keeps an array pinned at a fixed address until disposal, so its contents can be wiped in place
/// and are never left behind as moved copies.
/// </summary>
public class PinnedArray<T> : IDisposable where T : struct
{
   public int Length { get; private set; }

   private GCHandle _handle;
   private T[] _data;
   private bool _disposedValue;

   public PinnedArray(T[] sourceData)
   {
      if (sourceData == null)
      {
         throw new ArgumentNullException($"{nameof(sourceData)}", $"Null source array");
      }

      Data = sourceData;
      Length = sourceData.Length;
      // Pin the managed memory so it will not be freed or moved.
      _handle = GCHandle.Alloc(Data, GCHandleType.Pinned);
   }

   public PinnedArray(PinnedArray<T> sourceData)
   {
      if (sourceData == null)
      {
         throw new ArgumentNullException($"{nameof(sourceData)}", $"Null source object");
      }

      // Element-wise copy gives this instance its own buffer, so disposing either instance never
      // wipes the other.
      _data = new T[sourceData.Length];
      for (var x = 0; x < sourceData.Length; ++x)
      {
         _data[x] = sourceData[x];
      }

      Length = sourceData.Length;
      // Pin the managed memory so it will not be freed or moved.
      _handle = GCHandle.Alloc(Data, GCHandleType.Pinned);
   }

   public PinnedArray(int size)
   {
      // A negative size makes the array allocation throw before any handle is created.
      Length = size;
      Data = new T[size];
      // Pin the managed memory so it will not be freed or moved.
      _handle = GCHandle.Alloc(Data, GCHandleType.Pinned);
   }

   /// <summary>
   ///    Gets the managed pinned memory array.
   /// </summary>
   public T[] Data
   {
      get { return _data; }
      private set
      {
         _data = value;
         Length = _data == null ? 0 : _data.Length;
      }
   }

   public T this[int index]
   {
      get { return Data[index]; }
      set { Data[index] = value; }
   }

   /// <summary>
   /// Equality compares the contents element by element, while GetHashCode stays reference-based,
   /// so equal instances may hash differently.
   /// </summary>
   public override bool Equals(object obj)
   {
      if (obj == null)
      {
         return false;
      }

      if (obj is not PinnedArray<T> test)
      {
         return false;
      }

      if (Length != test.Length)
      {
         return false;
      }

      for (var x = 0; x < Length; ++x)
      {
         if (!EqualityComparer<T>.Default.Equals(this[x], test[x]))
         {
            return false;
         }
      }

      return true;
   }

   public override int GetHashCode()
   {
      return base.GetHashCode();
   }

   /// <summary>
   ///    Clean up code.
   /// </summary>
   /// <param name="disposing"></param>
   protected virtual void Dispose(bool disposing)
   {
      if (_disposedValue)
      {
         return;
      }

      if (disposing)
      {
         // dispose managed state (managed objects).
         if (Data != null)
         {
            // The contents are zeroed while still pinned, before the handle is freed, so no
            // unwiped copy can be moved by the GC.
            Array.Clear(Data, 0, Data.Length);
            Length = 0;
            Data = null;
         }

         try
         {
            // Freeing an unallocated handle raises InvalidOperationException, which is ignored so
            // that disposal always completes.
            _handle.Free();
         }
         catch (InvalidOperationException)
         {
         }
      }

      _disposedValue = true;
   }

   /// <summary>
   ///    Dispose instance.
   /// </summary>
   public void Dispose()
   {
      Dispose(true);
      GC.SuppressFinalize(this);
   }
}
