/*
 * Reads, clears and rewrites hand cards during card grouping through the reader that ActDllHandler
 * currently exposes, and reports outcomes through callbacks supplied by the caller. Each operation
 * gives the device a HandCardCallback that returns true after passing its result on. With no
 * device, ReadCard and ClearCardData report at once on the calling thread, ReadCard with code -1
 * and status 1 and ClearCardData through onCancel, while WriteCard does nothing. After a card is
 * cleared, ReportCardCleared asks the service to clear the card's stored deposit.
 */
using System;
using System.Collections.Generic;
using BEA01.Common;
using BEA01.Iservices;
using BEA01.Models.GroupCards;
using BN_Base.Comm;
using BN_Utils.Utils.HandCard;

namespace BEA01.ViewModels.GroupCards
{
    /// <summary>
    /// 组卡时对手牌的读、清、写 (设定的手牌读卡器)
    /// </summary>
    public partial class GroupCardViewModel
    {
        /// <summary>
        /// 手牌读卡器
        /// </summary>
        public IHandCardService Device => ActDllHandler.Reader;

        /// <summary>
        /// 写卡后的回调: 读写结果的参数
        /// </summary>
        public Action<Dictionary<string, object>> WriteCardCallback => p => this.GetMemberAllInfo();

        /// <summary>
        /// 读一张卡: callback(卡, 读卡器代码, 0 成功 / 1 未读到)
        /// </summary>
        public void ReadCard(Action<CardModel, int, int> callback)
        {
            if (this.Device == null)
            {
                callback(null, -1, 1);
                return;
            }
            this.Device.ReadAndWriteCard(new HandCardCallback(p =>
            {
                // The card number comes from the "handCard" entry of the reader's result; the
                // reader code and status are both 0 on this path.
                callback(new CardModel { cardNo = p.TryGetString("handCard") }, 0, 0);
                return true;
            }), false);
        }

        /// <summary>
        /// 清卡: 成功 onOk, 读卡器不可用 onCancel, 出错 onErr(异常, 代码, 说明)
        /// </summary>
        public void ClearCardData(IHandCardService device, string cardNo, Action onOk, Action onCancel,
            Action<Exception, int, string> onErr, Action<int, int, int> onProgress)
        {
            if (device == null)
            {
                onCancel();
                return;
            }
            try
            {
                // Only exceptions raised while ReadAndClearCard itself runs are caught and passed
                // to onErr with code -1.
                device.ReadAndClearCard(new HandCardCallback(p =>
                {
                    // Progress is reported as one completed step (1 of 1, 100) just before onOk.
                    onProgress(1, 1, 100);
                    onOk();
                    return true;
                }));
            }
            catch (Exception ex)
            {
                onErr(ex, -1, ex.Message);
            }
        }

        /// <summary>
        /// 写卡 (卡号与手牌类型)
        /// </summary>
        public void WriteCard(IHandCardService device, string cardNo, int cardType, Action<Dictionary<string, object>> callback)
        {
            // With a null device nothing is written and callback never runs. The dictionary maps
            // the card number to the type as text, e.g. card "A012" with type 2 gives {"A012":
            // "2"}.
            device?.ReadAndRewriteCard(new HandCardCallback(p =>
            {
                callback(p);
                return true;
            }), new Dictionary<string, string> { { cardNo, cardType.ToString() } });
        }

        /// <summary>
        /// 卡已清: 清理手牌的储值 (ClearHardOrderDeposit)
        /// </summary>
        public void ReportCardCleared(string cardNo, Action onOk, Action<string> onErr)
        {
            try
            {
                // onOk runs only after the service call returns; a BnException goes to onErr
                // instead, and other exceptions propagate.
                new BEA01.Iservices.BEA01Service.BEA01Service().ClearHardOrderDeposit(new { cardNo });
                onOk();
            }
            catch (BnException ex)
            {
                onErr(ex.Message);
            }
        }
    }
}
