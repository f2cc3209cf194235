/*
 * Checks room rules that need no server. The tests cover how RoomBoardFilter combines its
 * conditions, how floor, feature and type buttons get checked, and how waiting technicians are
 * grouped per room. They also cover which menus a room gets depending on whether it is open, the
 * room record colour and occupancy text, and the minutes read from a remark. Finally they check
 * which keys count as digits, how KfPlanViewModel turns a stay's daily prices into month groups
 * and a total, how edited price strings become day lists, and which detail panels exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBA01;
using BBA01.Models;
using BBA01.ViewModels;
using BBA01.ViewModels.KfMode;
using BBA01.ViewModels.RoomDetial1;
using Xunit;

namespace BN_SAAS.Tests.P003
{
    /// <summary>
    /// Rules the room jobs rest on: board filters, room menus, time and fee calculations.
    /// </summary>
    public class RoomRulesTests
    {
        /// <summary>
        /// Tags, card numbers and staff numbers are comma-separated strings; status defaults to 1
        /// and floor to 8F.
        /// </summary>
        private static RoomModel Room(string code, int status = 1, string floor = "8F", string type = "豪华间", string src = null, string tags = null,
            string cards = null, string staff = null)
        {
            return new RoomModel { code = code, status = status, floorname = floor, typename = type, srcAlias = src, tagCont = tags, cardnos = cards, staffnos = staff };
        }

        [Fact]
        public void BoardFilterKeepsRoomsMatchingEveryChosenCondition()
        {
            var rooms = new[]
            {
                Room("801", 1, "8F", "豪华间", "会员", "无烟,海景", "A01,A02", "18,22"),
                Room("802", 2, "8F", "标准间", "散客", "无烟"),
                Room("901", 1, "9F", "豪华间", "会员")
            };
            var filter = new RoomBoardFilter();
            // A fresh filter sets no condition, so all three rooms match.
            Assert.Equal(3, rooms.Count(filter.Matches));

            // The conditions combine with AND: status 1 drops 802, then floor 8F drops 901.
            filter.Status = "1";
            Assert.Equal(new[] { "801", "901" }, rooms.Where(filter.Matches).Select(r => r.code));
            filter.FloorName = "8F";
            Assert.Equal(new[] { "801" }, rooms.Where(filter.Matches).Select(r => r.code));

            // Feature is looked up in the room's tag list, so only 801, whose tags include 海景,
            // passes.
            filter = new RoomBoardFilter { TypeName = "豪华间", ComeType = "会员", Feature = "海景" };
            Assert.Equal(new[] { "801" }, rooms.Where(filter.Matches).Select(r => r.code));

            filter = new RoomBoardFilter { CardNo = "A02" };
            Assert.Equal(new[] { "801" }, rooms.Where(filter.Matches).Select(r => r.code));
            // Card numbers match whole list items: "A02" is found in "A01,A02", but "A0" matches
            // no room.
            filter = new RoomBoardFilter { CardNo = "A0" };
            Assert.DoesNotContain(rooms, filter.Matches);

            // Staff "22" is a whole item in "18,22". RoomNo "80" is not a full room code, yet 801
            // passes, so room numbers match partially.
            filter = new RoomBoardFilter { StaffNo = "22", RoomNo = "80" };
            Assert.Equal(new[] { "801" }, rooms.Where(filter.Matches).Select(r => r.code));
            Assert.False(filter.Matches(null));
        }

        [Fact]
        public void OverTimeFilterShowsOnlyTheServersOverTimeRooms()
        {
            // OnlyOverTime limits the board to the codes in OverTimeRooms.
            var filter = new RoomBoardFilter { OnlyOverTime = true };
            filter.OverTimeRooms.Add("802");

            Assert.False(filter.Matches(Room("801")));
            Assert.True(filter.Matches(Room("802")));
            // With status set to ALL_STATUS and OnlyOverTime off, 801 is shown again.
            filter.Status = RoomBoardFilter.ALL_STATUS;
            filter.OnlyOverTime = false;
            Assert.True(filter.Matches(Room("801")));
        }

        [Fact]
        public void FloorAndFeatureOutsideTheBoardAreSelectedWhenClicked()
        {
            var floor = new RoomFloorViewModel(new RoomFloorModel { name = "8F" });
            var feature = new RoomFeatureViewModel("无障碍");

            // Executing each command must mark its own button as checked.
            floor.OnSelectedFloorCommand.Execute(null);
            feature.OnSelectedRoomFeatureCommand.Execute(null);

            Assert.True(floor.IsChecked);
            Assert.True(feature.IsChecked);
        }

        /// <summary>
        /// The smallest owner a RoomTypeViewModel needs: it only exposes the SourceRoomType list
        /// that the type buttons share.
        /// </summary>
        private class TypeBoard
        {
            public List<RoomTypeViewModel> SourceRoomType { get; } = new List<RoomTypeViewModel>();
        }

        [Fact]
        public void ClickedRoomTypeTellsTheScreenWhichTypeIsChecked()
        {
            var board = new TypeBoard();
            var big = new RoomTypeViewModel(board) { model = new RoomTypeModel { name = "大床房" } };
            var twin = new RoomTypeViewModel(board) { model = new RoomTypeModel { name = "双床房" } };
            board.SourceRoomType.Add(big);
            board.SourceRoomType.Add(twin);
            // big is checked before the handlers are attached, so changed records only the second
            // click.
            big.OnSelectedTypeCommand.Execute(null);
            var changed = new List<string>();
            big.PropertyChanged += (s, e) => changed.Add("大床房 " + e.PropertyName);
            twin.PropertyChanged += (s, e) => changed.Add("双床房 " + e.PropertyName);

            // Checking twin must uncheck big, and both must raise IsChecked so the screen repaints
            // both.
            twin.OnSelectedTypeCommand.Execute(null);

            Assert.False(big.IsChecked);
            Assert.True(twin.IsChecked);
            Assert.Contains("大床房 IsChecked", changed);
            Assert.Contains("双床房 IsChecked", changed);
        }

        [Fact]
        public void WaitingTechniciansAreCountedPerRoom()
        {
            // The entry with an empty roomNo is dropped. 801 gets num 2 and the message "18 足浴,22
            // 推拿", joined from staffNo and itemName. Null input gives an empty result.
            var waiting = RoomBoardFilter.WaitingByRoom(new[]
            {
                new JSOnWaitingModel { roomNo = "801", staffNo = "18", itemName = "足浴" },
                new JSOnWaitingModel { roomNo = "801", staffNo = "22", itemName = "推拿" },
                new JSOnWaitingModel { roomNo = "", staffNo = "30" }
            });

            Assert.Single(waiting);
            Assert.Equal(2, waiting["801"].num);
            Assert.Equal("18 足浴,22 推拿", waiting["801"].msg);
            Assert.Empty(RoomBoardFilter.WaitingByRoom(null));
        }

        [Fact]
        public void RoomMenuDependsOnWhetherTheRoomIsOpen()
        {
            // Without start_time a room counts as empty and its menu starts with OpenRoom. With
            // start_time it starts with Detail and includes Settle, and here Calling too.
            var empty = RoomFunctionID.RoomFuncs(new RoomModel { code = "801" });
            var open = RoomFunctionID.RoomFuncs(new RoomModel { code = "802", start_time = "2024-05-01 10:00", callCount = 2 });

            Assert.Equal(RoomFunctionID.OpenRoom, empty.First().Key);
            Assert.DoesNotContain(empty, f => f.Key == RoomFunctionID.Settle);
            Assert.Equal(RoomFunctionID.Detail, open.First().Key);
            Assert.Contains(open, f => f.Key == RoomFunctionID.Settle);
            Assert.Contains(open, f => f.Key == RoomFunctionID.Calling);
            // KfFuncs is empty for a room that is not open; any non-empty start_time, even "x",
            // adds KfChgRoom.
            Assert.Empty(RoomFunctionID.KfFuncs(new RoomModel()));
            Assert.Contains(RoomFunctionID.KfFuncs(new RoomModel { start_time = "x" }), f => f.Key == RoomFunctionID.KfChgRoom);
        }

        [Fact]
        public void RoomColourFollowsLockOpenAndPayment()
        {
            // The colour depends on state: a locked room gets F44336 even when open, a room that
            // is not open gets 4CAF50, an open room with an amount due gets FF9800, and any other
            // open room gets 2196F3. Num shows innum and num as "3/4".
            Assert.Equal("F44336", new RoomRecord(new RoomModel { isLock = 1, start_time = "x" }).RecordColor);
            Assert.Equal("4CAF50", new RoomRecord(new RoomModel()).RecordColor);
            Assert.Equal("FF9800", new RoomRecord(new RoomModel { start_time = "x", needPayAmount = 10 }).RecordColor);
            Assert.Equal("2196F3", new RoomRecord(new RoomModel { start_time = "x" }).RecordColor);
            Assert.Equal("3/4", new RoomRecord(new RoomModel { innum = 3, num = 4 }).Num);
        }

        [Fact]
        public void AddedTimeIsReadFromTheRemark()
        {
            // The number in the remark, 90 here, is returned. A remark without a number, or null,
            // gives 0.
            Assert.Equal(90, RoomTimeRule.AddedMinutes("钟点房 注：房费时间加长90分钟,后续将以小时方式计算"));
            Assert.Equal(0, RoomTimeRule.AddedMinutes("无加时"));
            Assert.Equal(0, RoomTimeRule.AddedMinutes(null));
        }

        [Fact]
        public void CardInputTakesDigitsAndEditingKeys()
        {
            // Key names are checked: "D" plus a digit, "NumPad" plus a digit and "Back" pass,
            // while "A", "Dx" and null fail.
            Assert.True(SysChecked.IsNumber("D7"));
            Assert.True(SysChecked.IsNumber("NumPad0"));
            Assert.True(SysChecked.IsNumber("Back"));
            Assert.False(SysChecked.IsNumber("A"));
            Assert.False(SysChecked.IsNumber("Dx"));
            Assert.False(SysChecked.IsNumber(null));
        }

        [Fact]
        public void PlanPricesAreGroupedByMonthWithinTheStay()
        {
            // The stay runs from 30 Jan 14:00 to 1 Feb 12:00. The prices cover 29 Jan to 1 Feb, so
            // the plan has to drop days outside the nights stayed.
            var plan = new KfRoomPlanModel
            {
                InDate = "2024-01-30",
                OutDate = "2024-02-01",
                InDateTime = new DateTime(2024, 1, 30, 14, 0, 0),
                OutDateTime = new DateTime(2024, 2, 1, 12, 0, 0),
                DrPriceList = new List<KfRoomPlanModel.DayPrice>
                {
                    new KfRoomPlanModel.DayPrice { priceDate = new DateTime(2024, 1, 29), price = 500 },
                    new KfRoomPlanModel.DayPrice { priceDate = new DateTime(2024, 1, 30), price = 300 },
                    new KfRoomPlanModel.DayPrice { priceDate = new DateTime(2024, 1, 31), price = 320 },
                    new KfRoomPlanModel.DayPrice { priceDate = new DateTime(2024, 2, 1), price = 280 }
                }
            };

            var vm = new KfPlanViewModel(plan);

            // There are two month groups. January's days are 30 and 31 only, and ChgPrice is 900 =
            // 300 + 320, so neither 500 for 29 Jan nor 280 for 1 Feb counts.
            Assert.Equal(2, vm.SourceDatePlan.Count);
            Assert.Equal(new[] { "2024-01-30", "2024-01-31" }, vm.SourceDatePlan[0].info.Select(d => d.Date));
            Assert.Equal(900, vm.ChgPrice);
            Assert.Equal("2", vm.chgPlanList[1]["month"]);
            // Here dateList is a single string "30,31", while InitPrice below stores it as a
            // List<string>.
            Assert.Equal("30,31", vm.chgPlanList[0]["dateList"]);
            // The stay text is built from the InDate and OutDate strings.
            Assert.Equal("预计入住,停留：2024-01-30 至  2024-02-01", vm.ChgRoomStayTime);
        }

        [Fact]
        public void EditedPlanPricesAreSplitIntoDays()
        {
            var vm = new KfPlanViewModel();

            // chgPrice "1,2，3," is split on both the ASCII and the full-width comma, and the empty
            // entry after the trailing comma is dropped, giving 1, 2 and 3.
            vm.InitPrice(new List<BBA01.Dto.kfPlanPriceDetail> { new BBA01.Dto.kfPlanPriceDetail { year = "2024", month = "5", chgPrice = "1,2，3," } });

            var month = Assert.Single(vm.chgPlanList);
            Assert.Equal("5", month["month"]);
            Assert.Equal(new[] { "1", "2", "3" }, (List<string>)month["dateList"]);
        }

        [Fact]
        public void DetailButtonsAreThePanels()
        {
            // Each button is a dictionary keyed by "FuncCode"; nine panels are expected in exactly
            // this order.
            var codes = RoomTimeRule.FuncButtons("1").Select(b => b["FuncCode"]);

            Assert.Equal(new[] { "Remark", "AddTime", "ChangeRoom", "RestToMass", "MassToRest", "MassChangeRoom", "MakeCard", "BreakCard", "AddNewCard" }, codes);
        }
    }
}
