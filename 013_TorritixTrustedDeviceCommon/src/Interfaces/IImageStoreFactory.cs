namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// The Image Capture service will produce an instance of the this interface. The domain 
    /// object will return an implementation of an ImageStore to assist in collecting captured 
    /// BIOS images
    /// </summary>
    public interface IImageStoreFactory
    {
        /// <summary>
        /// Used by the Capture subsystem to get access to the embedded image store
        /// </summary>
        /// <returns>An embedded image store</returns>
        IImageStore CreateStore();
    }
}
