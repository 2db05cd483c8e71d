namespace UI
{
    /// <summary>
    /// 界面使用的相机类型
    /// </summary>
    public enum CameraType
    {
        Normal,
        Dialog,
        Overlay,
    }
}
