/*
 * A single-method contract for showing an ad, kept in the device-specific namespace.
 */
namespace DoggyDash.DeviceSpecific
{
    public interface IAdDisplayer
    {
        void ShowAd();
    }
}
