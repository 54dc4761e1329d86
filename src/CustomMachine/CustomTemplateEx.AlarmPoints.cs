/*
 * Copies alarm states from a batch of driver items into flags on AlarmNotify, one flag per numeric
 * client handle. The single method walks the array in order and picks the target flag with a
 * switch on each item's ClientHandle. It writes the item's BooleanValue only when that item's
 * ResultID is true. AlarmNotify is the only state it touches, so the handle-to-flag table below
 * must agree with the handles the items carry. A handle with no case is passed over, and an
 * exception ends the batch and goes to the error log.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {

        /// <summary>
        /// Takes an array of items and a request handle and returns nothing; its result is the set
        /// of flags it writes. Items are applied in array order, so when one batch holds the same
        /// handle twice with ResultID true both times, the later item wins. For example, handle 3
        /// arriving first with true and then with false leaves HostVibrationMotorOverload false.
        /// </summary>
        private void ISubGroupAlarm_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            // The whole loop shares one try block. If the fifth item throws, the flags from items
            // one to four are already written and the rest of the batch is skipped. The exception
            // lands in the catch below instead of reaching the caller.
            try
            {
                // A null array counts as an empty batch: nothing is assigned and nothing is
                // thrown. An empty array also passes this check, and the loop then runs zero
                // times.
                if (ItemValues != null)
                {
                    // Each item is handled on its own and no flag is computed from another item.
                    // Order matters only among items that share a handle, not across different
                    // handles.
                    foreach (var item in ItemValues)
                    {
                        // Dispatch is on the exact value of ClientHandle. C# cases cannot fall
                        // through and each label must be unique at compile time, so a new alarm
                        // needs an unused number; repeating 1001 or any listed value will not
                        // compile. The labels are not in numeric order, and that order has no
                        // effect on which case runs.
                        switch (item.ClientHandle)
                        {
                            // Handles 1 to 8 are the host group. The deputy group repeats the same
                            // alarms 34 higher: 1 and 35 are the two timeouts, and 8 and 42 are
                            // the two middle bucket scraps. Several liquid flags continue the same
                            // stride again at 69 to 76.
                            case 1:
                                // Every case repeats this guard. Suppose an earlier item set
                                // HostTimeout true, and a later item for handle 1 arrives with
                                // ResultID false and BooleanValue false: the assignment is skipped
                                // and HostTimeout stays true.
                                if (item.ResultID)
                                {
                                    // BooleanValue is copied as it is, so both raising (true) and
                                    // clearing (false) an alarm go through this one assignment.
                                    // This method has no separate reset path.
                                    AlarmNotify.HostTimeout = item.BooleanValue;
                                }
                                // The break ends this item's case, and the foreach moves on to the
                                // next item.
                                break;
                            // Handle 2 pairs with 36 in the deputy group, following the +34
                            // offset. The liquid group gives slot 70 to LiquidMotorOverload
                            // instead.
                            case 2:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostBlowerOverload = item.BooleanValue;
                                }
                                break;
                            case 3:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostVibrationMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 4 writes HostSaidReadValueOverRange. Its deputy and liquid
                            // counterparts are 38 and 72, each 34 apart.
                            case 4:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSaidReadValueOverRange = item.BooleanValue;
                                }
                                break;
                            // Handle 5 lines up with 39 and 73 for the deputy and liquid
                            // communication anomaly flags.
                            case 5:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostCommunicationAnomaly = item.BooleanValue;
                                }
                                break;
                            // Handle 6 pairs with 40 on the deputy side. The liquid group's slot
                            // at 74 holds EmergencyStop instead.
                            case 6:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMiddleBucketMotionMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 7 lines up with 41 (DeputyScrap) and 75 (LiquidScrap).
                            case 7:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostScrap = item.BooleanValue;
                                }
                                break;
                            // Handle 8 is the last of the first host run; its counterparts are 42
                            // and 76.
                            case 8:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostmiddleBucketScrap = item.BooleanValue;
                                }
                                break;
                            // There is no case 9, so an item with ClientHandle 9 matches nothing
                            // and leaves every flag unchanged. Handle 10 pairs with 44, which sets
                            // the zone two dust collector flag.
                            case 10:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DustCollectorMotorOfZoneOneOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 224 sits here beside the other host motor alarms, even though
                            // its number is far from its neighbours. Its deputy counterpart is
                            // 225, one higher, rather than 34 higher.
                            case 224:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostStorageBucketVibrationMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handles 11 to 22 fill HostMeteringOverproof_NO_1 to _NO_12 in
                            // sequence, so the suffix is the handle minus 10. Handle 11 gives
                            // _NO_1, handle 17 gives _NO_7 and handle 22 gives _NO_12.
                            case 11:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_1 = item.BooleanValue;
                                }
                                break;
                            // Handle 12 minus 10 is 2, so this writes _NO_2; the deputy case for
                            // the same number is 46.
                            case 12:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 13:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 14:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_4 = item.BooleanValue;
                                }
                                break;
                            case 15:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_5 = item.BooleanValue;
                                }
                                break;
                            case 16:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_6 = item.BooleanValue;
                                }
                                break;
                            // Handle 17 minus 10 is 7. Its deputy and liquid equivalents are 51
                            // and 85.
                            case 17:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_7 = item.BooleanValue;
                                }
                                break;
                            case 18:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_8 = item.BooleanValue;
                                }
                                break;
                            case 19:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_9 = item.BooleanValue;
                                }
                                break;
                            case 20:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_10 = item.BooleanValue;
                                }
                                break;
                            // Handle 21 gives _NO_11, and the deputy equivalent is 55, again 34
                            // higher.
                            case 21:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_11 = item.BooleanValue;
                                }
                                break;
                            // Handle 22 is the last host metering entry. The next handle starts a
                            // new series instead of a thirteenth metering flag.
                            case 22:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMeteringOverproof_NO_12 = item.BooleanValue;
                                }
                                break;
                            // Handles 23 to 34 map to OneAreaLowDataLevel_NO_1 to _NO_12, with the
                            // suffix equal to the handle minus 22. Handle 23 gives _NO_1 and
                            // handle 30 gives _NO_8.
                            case 23:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_1 = item.BooleanValue;
                                }
                                break;
                            case 24:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 25:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 26:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_4 = item.BooleanValue;
                                }
                                break;
                            case 27:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_5 = item.BooleanValue;
                                }
                                break;
                            case 28:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_6 = item.BooleanValue;
                                }
                                break;
                            case 29:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_7 = item.BooleanValue;
                                }
                                break;
                            // Handle 30 minus 22 is 8, so this writes _NO_8. Its zone two
                            // counterpart, TwoAreaLowDataLevel_NO_8, is handle 64.
                            case 30:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_8 = item.BooleanValue;
                                }
                                break;
                            case 31:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_9 = item.BooleanValue;
                                }
                                break;
                            case 32:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_10 = item.BooleanValue;
                                }
                                break;
                            case 33:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_11 = item.BooleanValue;
                                }
                                break;
                            // Handle 34 closes the zone one series. 34 is also the offset between
                            // the host and deputy groups, because the deputy block starts right
                            // after, at 35.
                            case 34:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLowDataLevel_NO_12 = item.BooleanValue;
                                }
                                break;

                            // The deputy group starts here, and each deputy handle is its host
                            // handle plus 34. So 35 mirrors 1 (timeout), 36 mirrors 2 (blower
                            // overload) and 37 mirrors 3 (vibration motor overload).
                            case 35:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyTimeout = item.BooleanValue;
                                }
                                break;
                            case 36:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyBlowerOverload = item.BooleanValue;
                                }
                                break;
                            case 37:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyVibrationMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 38 is 4 + 34, the deputy over-range slot.
                            case 38:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySaidReadValueOverRange = item.BooleanValue;
                                }
                                break;
                            // Handle 39 is 5 + 34, the deputy communication anomaly slot.
                            case 39:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyCommunicationAnomaly = item.BooleanValue;
                                }
                                break;
                            case 40:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMiddleBucketMotionMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 41 is 7 + 34 and sets DeputyScrap.
                            case 41:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyScrap = item.BooleanValue;
                                }
                                break;
                            // There is no case 43 after 42, matching the missing 9 in the host
                            // group. An item carrying 43 changes nothing.
                            case 42:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputymiddleBucketScrap = item.BooleanValue;
                                }
                                break;
                            // Handle 44 is 10 + 34 and gives the zone two dust collector flag,
                            // alongside zone one's at 10.
                            case 44:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DustCollectorMotorOfZoneTwoOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 225 sits here beside the other deputy motor alarms. It is 224
                            // + 1, so the two storage bucket vibration flags use adjacent numbers
                            // instead of the +34 pattern.
                            case 225:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyStorageBucketVibrationMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handles 45 to 56 fill DeputyMeteringOverproof_NO_1 to _NO_12, with
                            // the suffix equal to the handle minus 44. For example, 49 gives _NO_5
                            // and 56 gives _NO_12. Each handle is its host counterpart plus 34, so
                            // 45 is 11 + 34.
                            case 45:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_1 = item.BooleanValue;
                                }
                                break;
                            case 46:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 47:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 48:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_4 = item.BooleanValue;
                                }
                                break;
                            // Handle 49 minus 44 is 5, giving _NO_5; it mirrors host handle 15.
                            case 49:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_5 = item.BooleanValue;
                                }
                                break;
                            case 50:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_6 = item.BooleanValue;
                                }
                                break;
                            case 51:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_7 = item.BooleanValue;
                                }
                                break;
                            case 52:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_8 = item.BooleanValue;
                                }
                                break;
                            // Handle 53 minus 44 is 9; on the host side the same flag number uses
                            // handle 19.
                            case 53:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_9 = item.BooleanValue;
                                }
                                break;
                            case 54:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_10 = item.BooleanValue;
                                }
                                break;
                            case 55:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_11 = item.BooleanValue;
                                }
                                break;
                            // Handle 56 minus 44 is 12, the last deputy metering flag.
                            case 56:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMeteringOverproof_NO_12 = item.BooleanValue;
                                }
                                break;
                            // Handles 57 to 68 set TwoAreaLowDataLevel_NO_1 to _NO_12, with the
                            // suffix equal to the handle minus 56. Handle 57 mirrors 23 (zone one
                            // _NO_1) at +34.
                            case 57:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_1 = item.BooleanValue;
                                }
                                break;
                            case 58:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 59:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 60:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_4 = item.BooleanValue;
                                }
                                break;
                            case 61:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_5 = item.BooleanValue;
                                }
                                break;
                            case 62:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_6 = item.BooleanValue;
                                }
                                break;
                            case 63:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_7 = item.BooleanValue;
                                }
                                break;
                            // Handle 64 minus 56 is 8, the zone two twin of handle 30.
                            case 64:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_8 = item.BooleanValue;
                                }
                                break;
                            case 65:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_9 = item.BooleanValue;
                                }
                                break;
                            case 66:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_10 = item.BooleanValue;
                                }
                                break;
                            case 67:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_11 = item.BooleanValue;
                                }
                                break;
                            // Handle 68 closes the zone two series. Liquid alarms start at 69,
                            // which is 1 + 68, continuing the 34 stride from the host and deputy
                            // timeouts.
                            case 68:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLowDataLevel_NO_12 = item.BooleanValue;
                                }
                                break;
                            // The liquid group starts with handle 69, LiquidTimeout, in the same
                            // slot as 1 and 35. Slots 70 and 71 carry LiquidMotorOverload and
                            // StressShortage, which are different flag names from the host's
                            // blower and vibration slots.
                            case 69:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidTimeout = item.BooleanValue;
                                }
                                break;
                            case 70:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 71:
                                if (item.ResultID)
                                {
                                    AlarmNotify.StressShortage = item.BooleanValue;
                                }
                                break;
                            // Handle 72 is 4 + 68, or 38 + 34: the over-range slot in all three
                            // groups.
                            case 72:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidSaidReadValueOverRange = item.BooleanValue;
                                }
                                break;
                            case 73:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidCommunicationAnomaly = item.BooleanValue;
                                }
                                break;
                            // Handle 74 sets EmergencyStop, a flag with no Host, Deputy or Liquid
                            // prefix. It takes the slot where the other groups keep their middle
                            // bucket motion motor overload (6 and 40).
                            case 74:
                                if (item.ResultID)
                                {
                                    AlarmNotify.EmergencyStop = item.BooleanValue;
                                }
                                break;
                            case 75:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidScrap = item.BooleanValue;
                                }
                                break;
                            // Handle 76 is the last of this run. There are no cases for 77 or 78,
                            // so items with those handles pass the switch with no effect, like 9
                            // and 43.
                            case 76:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidmiddleBucketScrap = item.BooleanValue;
                                }
                                break;

                            // Handles 79 to 90 fill LiquidMeteringOverproof_NO_1 to _NO_12, with
                            // the suffix equal to the handle minus 78. Handle 79 is 11 + 68, so
                            // the metering series sit 34 apart: host at 11, deputy at 45, liquid
                            // at 79.
                            case 79:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_1 = item.BooleanValue;
                                }
                                break;
                            case 80:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 81:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 82:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_4 = item.BooleanValue;
                                }
                                break;
                            case 83:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_5 = item.BooleanValue;
                                }
                                break;
                            case 84:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_6 = item.BooleanValue;
                                }
                                break;
                            // Handle 85 minus 78 is 7, matching host 17 and deputy 51.
                            case 85:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_7 = item.BooleanValue;
                                }
                                break;
                            case 86:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_8 = item.BooleanValue;
                                }
                                break;
                            case 87:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_9 = item.BooleanValue;
                                }
                                break;
                            case 88:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_10 = item.BooleanValue;
                                }
                                break;
                            case 89:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_11 = item.BooleanValue;
                                }
                                break;
                            // Handle 90 minus 78 is 12, the last liquid metering flag.
                            case 90:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMeteringOverproof_NO_12 = item.BooleanValue;
                                }
                                break;
                            // Handles 91 to 98 set OneAreaLiquidLowDataLevel_NO_1 to _NO_8, with
                            // the suffix equal to the handle minus 90. This series stops at eight
                            // flags, not the twelve of the metering and low level series above, so
                            // handle 99 starts different alarms.
                            case 91:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_1 = item.BooleanValue;
                                }
                                break;
                            case 92:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 93:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 94:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_4 = item.BooleanValue;
                                }
                                break;
                            case 95:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_5 = item.BooleanValue;
                                }
                                break;
                            case 96:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_6 = item.BooleanValue;
                                }
                                break;
                            case 97:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_7 = item.BooleanValue;
                                }
                                break;
                            // Handle 98 minus 90 is 8, the last flag of this series.
                            case 98:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaLiquidLowDataLevel_NO_8 = item.BooleanValue;
                                }
                                break;
                            // Handles 99 to 102 are zone one equipment alarms. Their zone two
                            // equivalents, at 133 to 136, are exactly 34 higher: 99 and 133 are
                            // the control box flags, and 102 and 136 the oiling motor flags.
                            case 99:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaControlBoxError = item.BooleanValue;
                                }
                                break;
                            case 100:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaVibrationMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 101:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaStirMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 102:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaOilingMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handles 103 and 104 are the zone one and zone two precipitron full
                            // flags. Unlike the zone pairs above, these are adjacent rather than
                            // 34 apart.
                            case 103:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaPrecipitronFull = item.BooleanValue;
                                }
                                break;
                            case 104:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaPrecipitronFull = item.BooleanValue;
                                }
                                break;
                            // Handles 105 and 106 are the A and B line feed overloads, in that
                            // order.
                            case 105:
                                if (item.ResultID)
                                {
                                    AlarmNotify.A_LineFeedOverload = item.BooleanValue;
                                }
                                break;
                            case 106:
                                if (item.ResultID)
                                {
                                    AlarmNotify.B_LineFeedOverload = item.BooleanValue;
                                }
                                break;
                            // Handles 107 to 110 cover two lines and two materials: A powder 107,
                            // A liquid 108, B powder 109, B liquid 110. The cases list 109 before
                            // 108, grouping by material, and that order has no effect on dispatch.
                            case 107:
                                if (item.ResultID)
                                {
                                    AlarmNotify.A_LinePowderPartialError = item.BooleanValue;
                                }
                                break;
                            // Handle 109 is B_LinePowderPartialError. Listing it ahead of 108 is
                            // purely textual, since each label is matched on its own.
                            case 109:
                                if (item.ResultID)
                                {
                                    AlarmNotify.B_LinePowderPartialError = item.BooleanValue;
                                }
                                break;
                            case 108:
                                if (item.ResultID)
                                {
                                    AlarmNotify.A_LineLiquidPartialError = item.BooleanValue;
                                }
                                break;
                            case 110:
                                if (item.ResultID)
                                {
                                    AlarmNotify.B_LineLiquidPartialError = item.BooleanValue;
                                }
                                break;
                            // Handles 111 and 112 set the host and deputy fan overload flags, as
                            // consecutive numbers.
                            case 111:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostFanOverload = item.BooleanValue;
                                }
                                break;
                            case 112:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyFanOverload = item.BooleanValue;
                                }
                                break;
                            // Handles 113 to 118 give, in pairs, the discharge error and the
                            // middle bucket discharge error for host (113, 114), deputy (115, 116)
                            // and liquid (117, 118). Each pair starts 2 above the previous one.
                            case 113:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostDischargeError = item.BooleanValue;
                                }
                                break;
                            case 114:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostMiddleBucketDischargeError = item.BooleanValue;
                                }
                                break;
                            case 115:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyDischargeError = item.BooleanValue;
                                }
                                break;
                            case 116:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyMiddleBucketDischargeError = item.BooleanValue;
                                }
                                break;
                            case 117:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidDischargeError = item.BooleanValue;
                                }
                                break;
                            case 118:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidMiddleBucketDischargeError = item.BooleanValue;
                                }
                                break;
                            // Handles 119 to 122 combine zone and box kind: 119 is the zone one
                            // material box, 120 the zone one valve box, 121 the zone two material
                            // box and 122 the zone two valve box. They are listed in the order
                            // 119, 121, 120, 122.
                            case 119:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaMaterialBoxCommunicationError = item.BooleanValue;
                                }
                                break;
                            case 121:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaMaterialBoxCommunicationError = item.BooleanValue;
                                }
                                break;
                            case 120:
                                if (item.ResultID)
                                {
                                    AlarmNotify.OneAreaValveBoxCommunicationError = item.BooleanValue;
                                }
                                break;
                            case 122:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaValveBoxCommunicationError = item.BooleanValue;
                                }
                                break;
                            // Handle 123 sets RubberCommunicationError. No case exists for 124, so
                            // items carrying it leave all flags unchanged.
                            case 123:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberCommunicationError = item.BooleanValue;
                                }
                                break;
                            // Handles 125 to 132 set TwoAreaLiquidLowDataLevel_NO_1 to _NO_8, with
                            // the suffix equal to the handle minus 124. 125 is 91 + 34, so each
                            // zone two liquid low level flag sits 34 above its zone one
                            // counterpart.
                            case 125:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_1 = item.BooleanValue;
                                }
                                break;
                            case 126:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_2 = item.BooleanValue;
                                }
                                break;
                            case 127:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_3 = item.BooleanValue;
                                }
                                break;
                            case 128:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_4 = item.BooleanValue;
                                }
                                break;

                            case 129:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_5 = item.BooleanValue;
                                }
                                break;
                            // Handle 130 minus 124 is 6, mirroring zone one's _NO_6 at 96.
                            case 130:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_6 = item.BooleanValue;
                                }
                                break;
                            case 131:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_7 = item.BooleanValue;
                                }
                                break;
                            case 132:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaLiquidLowDataLevel_NO_8 = item.BooleanValue;
                                }
                                break;
                            // Handles 133 to 136 repeat zone one's 99 to 102 at +34: control box
                            // error, vibration motor, stir motor and oiling motor overloads.
                            case 133:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaControlBoxError = item.BooleanValue;
                                }
                                break;
                            case 134:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaVibrationMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 135:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaStirMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 136:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TwoAreaOilingMotorOverload = item.BooleanValue;
                                }
                                break;
                            // Handles 137 to 143 all write flags with the Rubber prefix. Handles
                            // 138 to 140 fill RubberMotorOverload1 to 3, with the suffix equal to
                            // the handle minus 137.
                            case 137:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberEmergencyStop = item.BooleanValue;
                                }
                                break;
                            case 138:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberMotorOverload1 = item.BooleanValue;
                                }
                                break;
                            case 139:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberMotorOverload2 = item.BooleanValue;
                                }
                                break;
                            case 140:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberMotorOverload3 = item.BooleanValue;
                                }
                                break;
                            case 141:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberScrap = item.BooleanValue;
                                }
                                break;
                            case 142:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberDeliveryScrap = item.BooleanValue;
                                }
                                break;
                            // Handle 143 ends the rubber run, and the mixer alarms follow at 144
                            // to 153.
                            case 143:
                                if (item.ResultID)
                                {
                                    AlarmNotify.RubberMeasurementTimeout = item.BooleanValue;
                                }
                                break;
                            // Handles 144 to 153 set the Mixer flags, plus ConditionsNotSatisfied
                            // at 152. Handle 153 is a second communication flag, separate from the
                            // one at 150.
                            case 144:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerRubberFeedingGateAbnormal = item.BooleanValue;
                                }
                                break;
                            case 145:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerTopRamAbnormal = item.BooleanValue;
                                }
                                break;
                            case 146:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerDischargeGateAbnormal = item.BooleanValue;
                                }
                                break;
                            case 147:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerDischargeGateBoltAbnormal = item.BooleanValue;
                                }
                                break;
                            case 148:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerTemperatureTooHigh = item.BooleanValue;
                                }
                                break;
                            case 149:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerCurrentTooHigh = item.BooleanValue;
                                }
                                break;
                            case 150:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerCommunicationAbnormal = item.BooleanValue;
                                }
                                break;
                            case 151:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerPowerTooHigh = item.BooleanValue;
                                }
                                break;
                            case 152:
                                if (item.ResultID)
                                {
                                    AlarmNotify.ConditionsNotSatisfied = item.BooleanValue;
                                }
                                break;
                            // Handles 154 to 160 come after 153 and have no case, so they are
                            // ignored.
                            case 153:
                                if (item.ResultID)
                                {
                                    AlarmNotify.MixerHighCommunicationAbnormal = item.BooleanValue;
                                }
                                break;
                            // Handles 161 to 172 form four triples: main fan motor 161–163, deputy
                            // fan motor 164–166, main fan pressure 167–169 and deputy fan pressure
                            // 170–172. Within each triple the suffix runs _01 to _03, so 163 is
                            // _03 and 164 restarts at _01.
                            case 161:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainFanMotorOverload_01 = item.BooleanValue;
                                }
                                break;
                            case 162:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainFanMotorOverload_02 = item.BooleanValue;
                                }
                                break;
                            case 163:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainFanMotorOverload_03 = item.BooleanValue;
                                }
                                break;
                            case 164:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyFanMotorOverload_01 = item.BooleanValue;
                                }
                                break;
                            case 165:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyFanMotorOverload_02 = item.BooleanValue;
                                }
                                break;
                            // Handle 166 minus 163 is 3, giving _03 for the deputy fan motor.
                            case 166:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyFanMotorOverload_03 = item.BooleanValue;
                                }
                                break;
                            case 167:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainFanPressureOverload_01 = item.BooleanValue;
                                }
                                break;
                            // Handle 168 minus 166 is 2, giving TheMainFanPressureOverload_02.
                            case 168:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainFanPressureOverload_02 = item.BooleanValue;
                                }
                                break;
                            case 169:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainFanPressureOverload_03 = item.BooleanValue;
                                }
                                break;
                            case 170:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyFanPressureOverload_01 = item.BooleanValue;
                                }
                                break;
                            case 171:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyFanPressureOverload_02 = item.BooleanValue;
                                }
                                break;
                            case 172:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyFanPressureOverload_03 = item.BooleanValue;
                                }
                                break;
                            // Handles 173 to 176 are main spiral (173), main stir (174), deputy
                            // spiral (175) and deputy stir (176). Handles 177 and 178 then give
                            // the main and deputy inverter overloads.
                            case 173:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainSpiralMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 174:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainStirMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 175:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputySpiralMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 176:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyStirMotorOverload = item.BooleanValue;
                                }
                                break;
                            case 177:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheMainInverterOverload = item.BooleanValue;
                                }
                                break;
                            case 178:
                                if (item.ResultID)
                                {
                                    AlarmNotify.TheDeputyInverterOverload = item.BooleanValue;
                                }
                                break;
                            // Handle 179 sets AbsorptionSystemAbnormal, the only flag between the
                            // inverter pair and the H/L block.
                            case 179:
                                if (item.ResultID)
                                {
                                    AlarmNotify.AbsorptionSystemAbnormal = item.BooleanValue;
                                }
                                break;
                            // Handles 180 to 190 are mostly H and L prefixed pairs, with
                            // consecutive numbers and H first: 181/182 discharge door, 183/184
                            // motor, 185/186 current, 187/188 temperature. Handle 180 has no L
                            // partner, and 189/190 use the words High and Low instead.
                            case 180:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HMixerFeedingDoorAbnormal = item.BooleanValue;
                                }
                                break;
                            case 181:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HDischargeDoorAbnormal = item.BooleanValue;
                                }
                                break;
                            case 182:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LDischargeDoorAbnormal = item.BooleanValue;
                                }
                                break;
                            case 183:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HMotorAbnormal = item.BooleanValue;
                                }
                                break;
                            case 184:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LMotorAbnormal = item.BooleanValue;
                                }
                                break;
                            case 185:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HMixerCurrentTooHigh = item.BooleanValue;
                                }
                                break;
                            case 186:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LMixerCurrentTooHigh = item.BooleanValue;
                                }
                                break;
                            case 187:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HMixerTemperatureTooHigh = item.BooleanValue;
                                }
                                break;
                            case 188:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LMixerTemperatureTooHigh = item.BooleanValue;
                                }
                                break;
                            case 189:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HighConditionsNotSatisfied = item.BooleanValue;
                                }
                                break;
                            case 190:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LowConditionsNotSatisfied = item.BooleanValue;
                                }
                                break;
                            // Handles 191 to 193 are scale communication, H mixer communication
                            // and H wait discharge.
                            case 191:
                                if (item.ResultID)
                                {
                                    AlarmNotify.ScaleCommunicationAbnormal = item.BooleanValue;
                                }
                                break;
                            case 192:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HMixerCommunicationAbnormal = item.BooleanValue;
                                }
                                break;
                            case 193:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HWaitDischarge = item.BooleanValue;
                                }

                                break;
                             // Handles 226 to 237 set HostSpiralStorageBucketHighbinlevel_01 to
                             // _12, with the suffix equal to the handle minus 225: 226 gives _01,
                             // 231 gives _06 and 237 gives _12. These cases come right after 193
                             // in the text, though their numbers lie above the 218–225 range.
                             case 226:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_01 = item.BooleanValue;
                                }

                                break;
                             case 227:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_02 = item.BooleanValue;
                                }

                                break;
                             case 228:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_03 = item.BooleanValue;
                                }

                                break;
                             case 229:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_04 = item.BooleanValue;
                                }

                                break;
                             case 230:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_05 = item.BooleanValue;
                                }

                                break;
                             // Handle 231 minus 225 is 6.
                             case 231:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_06 = item.BooleanValue;
                                }

                                break;
                             case 232:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_07 = item.BooleanValue;
                                }

                                break;
                             case 233:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_08 = item.BooleanValue;
                                }

                                break;
                             case 234:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_09 = item.BooleanValue;
                                }

                                break;
                             case 235:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_10 = item.BooleanValue;
                                }

                                break;
                             case 236:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_11 = item.BooleanValue;
                                }

                                break;
                             // Handle 237 is the last host high level flag; the deputy high level
                             // series starts at 238.
                             case 237:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketHighbinlevel_12 = item.BooleanValue;
                                }

                                break;
                             // Handles 238 to 249 set DeputySpiralStorageBucketHighbinlevel_01 to
                             // _12, with the suffix equal to the handle minus 237. Each is its
                             // host counterpart plus 12 (226 becomes 238), not plus 34.
                             case 238:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_01 = item.BooleanValue;
                                }

                                break;
                             case 239:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_02 = item.BooleanValue;
                                }

                                break;
                             case 240:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_03 = item.BooleanValue;
                                }

                                break;
                             case 241:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_04 = item.BooleanValue;
                                }

                                break;
                             case 242:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_05 = item.BooleanValue;
                                }

                                break;
                             // Handle 243 minus 237 is 6, the deputy twin of 231.
                             case 243:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_06 = item.BooleanValue;
                                }

                                break;
                             case 244:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_07 = item.BooleanValue;
                                }

                                break;
                             case 245:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_08 = item.BooleanValue;
                                }

                                break;
                             case 246:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_09 = item.BooleanValue;
                                }

                                break;
                             case 247:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_10 = item.BooleanValue;
                                }

                                break;
                             case 248:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_11 = item.BooleanValue;
                                }

                                break;
                             // Handle 249 is the highest bin level handle. The low level series
                             // that follows uses lower numbers, 194 to 217.
                             case 249:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketHighbinlevel_12 = item.BooleanValue;
                                }

                                break;
                             // Handles 194 to 205 set HostSpiralStorageBucketLowbinlevel_01 to
                             // _12, with the suffix equal to the handle minus 193, so 194 gives
                             // _01 and 200 gives _07. They take the numbers right after 193, even
                             // though they are listed after the high level cases.
                             case 194:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_01 = item.BooleanValue;
                                }

                                break;
                             case 195:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_02 = item.BooleanValue;
                                }

                                break;
                             case 196:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_03 = item.BooleanValue;
                                }

                                break;
                             case 197:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_04 = item.BooleanValue;
                                }

                                break;
                             case 198:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_05 = item.BooleanValue;
                                }

                                break;
                             case 199:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_06 = item.BooleanValue;
                                }

                                break;
                             // Handle 200 minus 193 is 7.
                             case 200:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_07 = item.BooleanValue;
                                }

                                break;
                             case 201:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_08 = item.BooleanValue;
                                }

                                break;
                             case 202:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_09 = item.BooleanValue;
                                }

                                break;
                             case 203:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_10 = item.BooleanValue;
                                }

                                break;
                             case 204:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_11 = item.BooleanValue;
                                }

                                break;
                             case 205:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostSpiralStorageBucketLowbinlevel_12 = item.BooleanValue;
                                }

                                break;
                             // Handles 206 to 217 set DeputySpiralStorageBucketLowbinlevel_01 to
                             // _12, with the suffix equal to the handle minus 205. Deputy low
                             // level is host low level plus 12 (194 becomes 206), the same spacing
                             // as the high level pair.
                             case 206:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_01 = item.BooleanValue;
                                }

                                break;
                             case 207:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_02 = item.BooleanValue;
                                }

                                break;
                             case 208:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_03 = item.BooleanValue;
                                }

                                break;
                             case 209:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_04 = item.BooleanValue;
                                }

                                break;
                             case 210:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_05 = item.BooleanValue;
                                }

                                break;
                             // Handle 211 minus 205 is 6, the deputy twin of 199.
                             case 211:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_06 = item.BooleanValue;
                                }

                                break;
                             case 212:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_07 = item.BooleanValue;
                                }

                                break;
                             case 213:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_08 = item.BooleanValue;
                                }

                                break;
                             case 214:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_09 = item.BooleanValue;
                                }

                                break;
                             case 215:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_10 = item.BooleanValue;
                                }

                                break;
                             case 216:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_11 = item.BooleanValue;
                                }

                                break;
                             // Handle 217 is the last low level flag. The remaining cases use 218
                             // to 223 and 1001.
                             case 217:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputySpiralStorageBucketLowbinlevel_12 = item.BooleanValue;
                                }

                                break;
                            // Handle 1001 lies far outside the 1 to 249 range of every other case
                            // and writes PCAlarm1. It is an ordinary label and is matched like any
                            // other value.
                            case 1001:
                                if (item.ResultID)
                                {
                                    AlarmNotify.PCAlarm1 = item.BooleanValue;
                                }
                                break;
                            // Handles 220 to 222 set the host, deputy and liquid calibrate up/down
                            // flags, in that order, and 223 sets the calibration PLC communication
                            // flag.
                            case 220:
                                if (item.ResultID)
                                {
                                    AlarmNotify.HostCalibrateUpDownAbnormal = item.BooleanValue;
                                }
                                break;
                            case 221:
                                if (item.ResultID)
                                {
                                    AlarmNotify.DeputyCalibrateUpDownAbnormal = item.BooleanValue;
                                }

                                break;
                            case 222:
                                if (item.ResultID)
                                {
                                    AlarmNotify.LiquidCalibrateUpDownAbnormal = item.BooleanValue;
                                }

                                break;
                            case 223:
                                if (item.ResultID)
                                {
                                    AlarmNotify.CalibrationPlcCommunicationAbnormal = item.BooleanValue;
                                }

                                break;
                            // Handles 218 and 219 are listed last but come numerically just before
                            // 220; they set the host and deputy frequency converter communication
                            // flags. Together with 224 and 225 above, every value from 194 to 249
                            // now has a case.
                            case 218:
                                if (item.ResultID)
                                {
                                    AlarmNotify.Host_FrequencyConverterCommunicationAbnormal = item.BooleanValue;
                                }

                                break;
                            case 219:
                                if (item.ResultID)
                                {
                                    AlarmNotify.Deputy_FrequencyConverterCommunicationAbnormal = item.BooleanValue;
                                }

                                // This is the last case, and the switch has no default. Values
                                // such as 0, 124 or 500 reach this point with nothing assigned,
                                // and the loop goes on to the next item.
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The exception is logged under LogType.Computer and swallowed, so the caller sees
                // a normal return. Flags written before the failure stay written, and the rest of
                // that batch is not applied. The global:: qualifier resolves Common from the root
                // namespace, not from any Common nested under this one.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Computer);
            }
        }
    }
}
