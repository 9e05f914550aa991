/*
 * Lists the three drive layouts: front, rear and four-wheel drive.
 */
namespace UnityStandardAssets.Vehicles.Car
{
    enum CarDriveType
    {
        FrontWheelDrive,
        RearWheelDrive,
        FourWheelDrive
    }
}
