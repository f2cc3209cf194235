/*
 * Static holder for the latest on-screen keyboard entry; DevicesHelper sets it to null on cancel.
 */
namespace BasicDataUtils.DataReference {
    /// <summary>
    /// 本次运行的状态: 最近一次屏幕键盘的输入
    /// </summary>
    public static class AppSession {
        public static KeyBoardInputModel KeyBoardInput { get; set; }
    }

    public class KeyBoardInputModel {
        public string InputText { get; set; }
    }
}
