using BDA01.Models;
using BN_Base.Model;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BDA01.Dto
{
  /// <summary>
  /// 未处理的服务呼叫数据返回结果
  /// </summary>
  public class UnDealCallRes
  {
    /// <summary>
    /// 房间列表
    /// </summary>
    public List<UnDealCallRoom> roomList {  get; set; }


  }

  /// <summary>
  /// 未处理的服务呼叫数据
  /// </summary>
  public class UnDealCallRoom
  {
    /// <summary>
    /// 房间Id
    /// </summary>
    public string roomNo { get; set; }
    /// <summary>
    /// 桌号
    /// </summary>
    public string deskNo { get; set; }
    /// <summary>
    /// 工作人员是否上工
    /// </summary>
    public int isworn { get; set; }


    /// <summary>
    /// 服务列表
    /// </summary>
    public List<ServiceCallModel> orderList { get; set; }

  }

  /// <summary>
  /// 获取值班服务人员信息返回结果
  /// </summary>
  public class JSOndutyListRes
  {
    /// <summary>
    /// 获取值班服务人员信息
    /// </summary>
    public List<JSOndutyTaskModel> ondutyList { get; set; }



  }


  /// <summary>
  /// 获取服务员工作状态(什么原因忙/离开,Id)返回结果
  /// </summary>
  public class JSStaffStatusListRes
  {
    /// <summary>
    /// 工作类型
    /// </summary>
    public List<JSStaffStatusModel> workstatus { get; set; }
  }
  /// <summary>
  /// 服务人员详细信息返回结果
  /// </summary>
  public class JSStaffDetail
  {
    /// <summary>
    /// 基本信息
    /// </summary>
    public StaffDetailModel staffInfo { get; set; }
    /// <summary>
    /// 当前的服务情况
    /// </summary>
    public List<OnServiceItemModel> itemList { get; set; }
    /// <summary>
    /// 所有可以服务的项目
    /// </summary>
    public List<ServerItemModel> serverItem { get; set; }
  }


  /// <summary>
  /// 获取钟牌统计返回结果
  /// </summary>
  public class JsPositionDetailRes
  {
    /// <summary>
    /// 服务人员id
    /// </summary>
    public string staffId { get; set; }
    /// <summary>
    /// 模板前计划信息
    /// </summary>
    public List<JsPositionDetailData> retBeforeList { get; set; }
    /// <summary>
    /// 模板后计划信息
    /// </summary>
    public List<JsPositionDetailData> retAfterList { get; set; }
  }



  /// <summary>
  /// One group of clock-in records in the before and after plan lists of JsPositionDetailRes, keyed
  /// by the service name in workTypes. The JsonProperty attribute makes Newtonsoft.Json read and
  /// write Details under the key "list", while the other members keep their property names as keys.
  /// Renaming Details leaves the JSON unchanged. Removing the attribute changes the key to
  /// "Details", and any client that still reads or sends "list" would then get or leave the
  /// collection empty.
  /// </summary>
  public class JsPositionDetailData
  {
    /// <summary>
    /// 服务名称
    /// </summary>
    public string workTypes { get; set; }
    /// <summary>
    /// 插钟记录列表
    /// </summary>
    [JsonProperty("list")]
    public List<JsPoistionDetailModel> Details { get; set; }
  }

  /// <summary>
  /// 获取取今日新增订单返回结果
  /// </summary>
  public class StaffTodayServerRes
  {
    /// <summary>
    /// 统计信息
    /// </summary>
    public List<JSStaffTodayAmountModel> itemlist { get; set; }
  }


  /// <summary>
  /// 服务项目类型返回结果
  /// </summary>
  public class JSStaffTypeListRes
  {
    /// <summary>
    /// 服务项目类型
    /// </summary>
    public List<JSStaffTypeModel> worktype { get; set; }


  }

  /// <summary>
  /// 获取系统参数
  /// </summary>
  public class SysConfigRes
  {
    /// <summary>
    /// 计划配置
    /// </summary>
    public PlanConfigModel planconfig { get; set; }
    /// <summary>
    /// 读取卡配置
    /// </summary>
    public CardConfigModel cardconfig { get; set; }
  }
}
