/*
 * Drives face registration for a member card against a register task on the service. Register
 * shows the modal FaceCollectView. BackImg opens a server task and remembers it for its window.
 * SaveImg queries that task and, only when the service reports status FACE_OK, adds the face to
 * the caller's list, closes and forgets the task, and closes the view. If no task is remembered
 * for the window, SaveImg opens one instead of saving, so a save on a window has to follow a start
 * on that same window.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using BN_Base.Comm;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using MemberCtrl.IServices;
using MemberCtrl.Models.Face;
using MemberCtrl.Views;

namespace MemberCtrl.Bll
{
    /// <summary>
    /// 人脸登记: 服务端的人脸登记任务 (开任务 => 采集设备拍照 => 查结果 => 关任务)
    /// </summary>
    public class FaceCtrl
    {
        /// <summary>
        /// 登记成功
        /// </summary>
        public const int FACE_OK = 1;

        /// <summary>
        /// 采集类型: 会员卡的人脸
        /// </summary>
        public const int COLLECT_CARD = 0;

        /// <summary>
        /// Keyed weakly by window, so an entry does not keep a closed window alive and goes away
        /// with it; each window has at most one task.
        /// </summary>
        private readonly ConditionalWeakTable<Window, FaceRegisterModel> tasks = new ConditionalWeakTable<Window, FaceRegisterModel>();

        public IMemberService Service { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 为会员卡登记人脸 (FaceCollectView), 登记成功的人脸加入 faceList
        /// </summary>
        public void Register(Window owner, string cardNo, List<MCFaceInfoModel> faceList)
        {
            // ShowDialog blocks until the view closes, so any newly registered face is already in
            // faceList when Register returns.
            new FaceCollectView(cardNo, faceList, COLLECT_CARD) { Owner = owner }.ShowDialog();
        }

        /// <summary>
        /// 开始登记: 为会员开一个登记任务, 采集设备开始拍照
        /// </summary>
        public void BackImg(Snackbar snackbar, Window window, List<MCFaceInfoModel> faceList, int type, string cardNo)
        {
            try
            {
                // If opening fails with a BnException, only the error is shown, and any earlier
                // task for the window stays registered.
                FaceRegisterModel task = this.Service.OpenMCFaceRegister(new { cardNo, type });
                // Removing first is needed because ConditionalWeakTable.Add throws on an existing
                // key; calling BackImg again replaces the old task.
                this.tasks.Remove(window);
                this.tasks.Add(window, task);
                SnackbarTools.ShowTip("请正对人脸采集设备, 完成后按空格保存", snackbar);
            }
            catch (BnException ex)
            {
                SnackbarTools.ShowTip(ex.Message, snackbar);
            }
        }

        /// <summary>
        /// 保存: 查登记结果, 登记成功的人脸加入 faceList 并关闭任务和窗口
        /// </summary>
        public void SaveImg(Snackbar snackbar, Window window, List<MCFaceInfoModel> faceList, int type, string cardNo)
        {
            // With no open task, the save becomes a start: the first press opens the task and a
            // later press checks it.
            if (!this.tasks.TryGetValue(window, out FaceRegisterModel task))
            {
                this.BackImg(snackbar, window, faceList, type, cardNo);
                return;
            }
            try
            {
                MCFaceInfoModel face = this.Service.QueryMCFaceRegister(new { task.queryTaskId, task.faceId, cardNo });
                // A missing or not-yet-successful result leaves the task open, so the user can
                // press save again.
                if (face == null || face.status != FACE_OK)
                {
                    SnackbarTools.ShowTip("尚未采集到人脸", snackbar);
                    return;
                }
                // faceList may be null; the face is then not kept, but the task is still closed.
                faceList?.Add(face);
                this.Service.CloseMCFaceRegister(new { task.queryTaskId, task.faceId, cardNo });
                // Once the task is forgotten, the next SaveImg on this window opens a new one.
                this.tasks.Remove(window);
                SnackbarTools.ShowTip("人脸登记成功", snackbar);
                (window as FaceCollectView)?.OnCloseWindow();
            }
            catch (BnException ex)
            {
                SnackbarTools.ShowTip(ex.Message, snackbar);
            }
        }
    }
}
