// Stands in for wscapiimp.IWSCProductList, the COM interop interface of the Windows Security Center
// product list; this code only names it as a factory's result.
namespace wscapiimp
{
    public interface IWSCProductList
    {
    }
}
