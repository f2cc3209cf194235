/*
 * Defines the door-opening modes and reads the shop name from settings. MainActivity holds static
 * flags for the room window and opens a room's lock through BBA01Service, logging failures instead
 * of throwing. MessageBoxPage shows a message titled with its owner window's title.
 */
using System;
using System.Configuration;
using System.Windows;
using BBA01.Services;
using BN_Utils;

namespace BBA01
{
    /// <summary>
    /// 开门方式
    /// </summary>
    public enum OpenDoorType
    {
        NormalOpen,
        ForceOpen
    }

    /// <summary>
    /// 门店名称 (设置 ShopName)
    /// </summary>
    public static class MarqueTools
    {
        public static string HotelName
        {
            // A missing setting gives an empty string.
            get { return ConfigurationManager.AppSettings["ShopName"] ?? ""; }
        }
    }
}

namespace BBA01.Method
{
    /// <summary>
    /// 客房窗口的状态与门锁
    /// </summary>
    public static class MainActivity
    {
        /// <summary>
        /// 工具窗口打开中
        /// </summary>
        public static bool IsTool { get; set; }

        /// <summary>
        /// 是否关门 (开门前置 false)
        /// </summary>
        public static object CloseDoor = true;

        /// <summary>
        /// 开房间的门锁 (UpdateRoomLock)
        /// </summary>
        public static void OpenDoor(string roomNo, OpenDoorType type)
        {
            try
            {
                // The mode is sent as its number: NormalOpen is 0 and ForceOpen is 1.
                new BBA01Service().UpdateRoomLock(new { roomNo = roomNo, type = (int)type });
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller gets no signal.
                LogHelper.Instance.Error("开门失败 " + roomNo, ex);
            }
        }
    }

    /// <summary>
    /// 窗口上的提示
    /// </summary>
    public static class MessageBoxPage
    {
        public static void Msg(Window owner, string msg)
        {
            // The title is empty when owner is null.
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, owner?.Title ?? string.Empty, MessageBoxButton.OK);
        }
    }
}
