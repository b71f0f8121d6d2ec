namespace MalfunctionPushDLL
{
    public partial class Form1
    {
        // Where the test window pushes to and which files it reads and writes. Set by whoever shows
        // it (the example takes them from its arguments); a field left null keeps the value the
        // handler names.
        public string PatrolAlarmURL, PatrolAlarmImgURL, ExifTestFile, ExifFile, ImageFile;
    }
}
