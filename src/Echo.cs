/*
 * Connects a phone-box device SDK to WebSocket clients and records call audio locally. OnMessage
 * parses each JSON command, calls the SDK on the device named by Program.deviceName and sends a
 * RetMessage reply to the calling session. StateCallBack receives device events, maps them to
 * CallBackMessage types and broadcasts them to every session through Program.wssv. Audio is
 * captured from a local input device into a WAV file under an Audio folder; the capture, its file
 * name and the latest corp and user ids live in static fields that command handlers and SDK
 * callbacks both read and write. Recording starts on ring-back, on a successful answer, or on
 * connect when no file name is pending, and stops on hangup or no-answer. When the last-call
 * record arrives for a connected call, the WAV is converted to MP3, queued for object-storage
 * upload, and the record is broadcast with the resulting URL.
 */
using Beetle.SDK;
using NAudio.Lame;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WebSocketSharp;
using WebSocketSharp.Server;
using static Beetle.SDK.SmartPhoneBoxSDK;
using NAudio.Wave;

namespace ZalnoRo
{
    /// <summary>
    /// One behavior instance serves each WebSocket session's commands. Every field here is static,
    /// so all sessions and the SDK callback threads share a single recording state and a single
    /// corp and user pair.
    /// </summary>
    public class Echo : WebSocketBehavior
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Current audio capture. StartRecord and Answer replace it, StopRecording clears it, and
        /// the RecordingStopped handler clears it only while it still refers to the capture that
        /// stopped.
        /// </summary>
        private static WaveInEvent wavIn;
        /// <summary>
        /// Base name of the pending recording, without extension, shaped
        /// corpid@#userId@#out@#milliseconds. It is non-empty from the start of recording until
        /// LastCallRecord or a failed path check clears it. StateCallBack uses that emptiness to
        /// decide whether a connect event should start a recording. The field is volatile because
        /// socket handlers and SDK callbacks both read and write it.
        /// </summary>
        private static volatile string curWaveFileName;
        /// <summary>
        /// Set only when a command carries both a non-empty corp id and a non-empty user id. It
        /// names later recordings, and LastCallRecord falls back on it when a file name has too few
        /// parts.
        /// </summary>
        private static volatile string curCorpid;
        private static volatile string curUserId;
        /// <summary>
        /// Assigned outside this class. StateCallBack calls it to retry device initialisation and
        /// to release the device after a disconnect.
        /// </summary>
        public static MainForm mainForm; // 应用程序主窗口

        /// <summary>
        /// 跟踪等级转为字符串
        /// </summary>
        /// <param name="level">跟踪等级</param>
        /// <returns>字符串</returns>
        private static string _get_trace_level_string(TRACE_LEVEL_E level)
        {
            string str;

            // Any level without a case here logs as "Unknown", so new device codes still produce a
            // trace line.
            switch (level)
            {
                case TRACE_LEVEL_E.TRACE_LEVEL_ERROR:
                    str = "Error";
                    break;
                case TRACE_LEVEL_E.TRACE_LEVEL_SUCCEED:
                    str = "Succeed";
                    break;
                case TRACE_LEVEL_E.TRACE_LEVEL_INFO:
                    str = "INFO";
                    break;
                case TRACE_LEVEL_E.TRACE_LEVEL_DEBUG:
                    str = "Debug";
                    break;
                default:
                    str = "Unknown";
                    break;
            }

            return str;
        }

        /// <summary>
        /// 模块跟踪转为字符串
        /// </summary>
        /// <param name="trace_mod">模块跟踪</param>
        /// <returns>字符串</returns>
        private static string _get_trace_mod_string(TRACE_MOD_E trace_mod)
        {
            string str;

            // Same mapping pattern as the trace level; unmatched module ids log as "Unknown".
            switch (trace_mod)
            {
                case TRACE_MOD_E.TRACE_MOD_MOBILE_1:
                    str = "Mod1";
                    break;
                case TRACE_MOD_E.TRACE_MOD_MOBILE_2:
                    str = "Mod2";
                    break;
                case TRACE_MOD_E.TRACE_MOD_MP3:
                    str = "MP3";
                    break;
                case TRACE_MOD_E.TRACE_MOD_DTMF:
                    str = "DTMF";
                    break;
                case TRACE_MOD_E.TRACE_MOD_SLIC:
                    str = "SLIC";
                    break;
                case TRACE_MOD_E.TRACE_MOD_CFG:
                    str = "CFG";
                    break;
                case TRACE_MOD_E.TRACE_MOD_CALL:
                    str = "CALL";
                    break;
                default:
                    str = "Unknown";
                    break;
            }

            return str;
        }

        /// <summary>
        /// 呼叫回调函数--话机盒子USB重新连接
        /// </summary>
        public static void ReconnectCallBack()
        {
            // The message object is empty, so clients receive only the BoxReconnected type.
            CallBackMessage callBackMessage = new CallBackMessage();
            callBackMessage.message = new JObject();
            callBackMessage.callbackType = CallBackMessageType.BoxReconnected;
            logger.Info("========== 话机盒子USB重新连接 ==========");
            string sendStr = JsonConvert.SerializeObject(callBackMessage, Formatting.Indented);
            // Broadcast reaches every connected session, not only the one that issued the last
            // command.
            Program.wssv.WebSocketServices.Broadcast(sendStr);
        }

        /// <summary>
        /// 呼叫状态回调函数
        /// </summary>
        /// <param name="deviceIndex">设备索引</param>
        /// <param name="msgTypeByte">消息类型字节</param>
        /// <param name="msg">回调携带数据，根据msgType 判断携带具体数据类型</param>
        public static void StateCallBack(string deviceIndex, byte msgTypeByte, ref IntPtr msg)
        {
            try
            {
                // Events are dropped while no device name is set. This includes events arriving on
                // other threads while the disconnect branch below has cleared the name and is
                // retrying.
                if (string.IsNullOrWhiteSpace(Program.deviceName))
                {
                    return;
                }
                // Stays at its default value for a disconnect event, so callInfo.number is read
                // only in branches where the struct was marshalled.
                CallInfo_t callInfo = new CallInfo_t();
                // A type that matches no branch below is still broadcast, with callbackType left
                // at its default value.
                REPORT_CMD_E msgType = (REPORT_CMD_E)msgTypeByte;

                if (msgType != REPORT_CMD_E.CMD_REPORT_DEVICE_DISCONNECTED_REPORT)
                {
                    // 设备断开的回调函数会引发一系列内存问题，假如序列化 msg 内存结构体是会报错，因此这里设置，设备断开的回调函数时不反序列化 msg
                    callInfo = (CallInfo_t)Marshal.PtrToStructure(msg, typeof(CallInfo_t));
                    logger.Info($"收到回调消息：msgType 为 {msgType}，msg 为 {msg}");
                }

                CallBackMessage callBackMessage = new CallBackMessage();
                callBackMessage.message = new JObject();
                // Each branch sets callbackType and may start or stop recording. Only the trace
                // branch and failures inside the record branches return without broadcasting.
                if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_IDLE)
                {
                    callBackMessage.callbackType = CallBackMessageType.Idel;
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_HANGUP)
                {
                    callBackMessage.callbackType = CallBackMessageType.DailinEnd;
                    callBackMessage.message["phoneNumber"] = callInfo.number;
                    // Stops the capture but leaves curWaveFileName set, so the later last-call
                    // record can still find the file.
                    HungUpCallBack(callInfo.number);
                    logger.Info($"收到挂断回调消息：关联号码为 {callInfo.number}");
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_OUTGOING)
                {
                    callBackMessage.callbackType = CallBackMessageType.CallOutGoing;
                    logger.Info($"收到呼出回调消息：关联号码为 {callInfo.number}");
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_RINGBACK)
                {
                    logger.Info($"收到呼出响铃回调消息：关联号码为 {callInfo.number}");
                    callBackMessage.callbackType = CallBackMessageType.CallRingBack;
                    // Starts recording at ring-back with the stored ids. The file name this sets
                    // makes the later CONNECTED event skip a second start.
                    RingBackCallBack(callInfo.number, curCorpid, curUserId);
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_INCOMING)
                {
                    // The headset audio channel is disabled while an incoming call rings and
                    // enabled again in the CONNECTED branch.
                    closeHeadsetAudioChannel();
                    callBackMessage.callbackType = CallBackMessageType.Dailin;
                    callBackMessage.message["phoneNumber"] = callInfo.number;
                    logger.Info($"收到来电回调消息：来电号码为 {callInfo.number}");
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_CONNECTED)
                {
                    openHeadsetAudioChannel();
                    callBackMessage.callbackType = CallBackMessageType.CallConnected;
                    // 为了区分是接通来电，还是接通去电，这里进行了判断当CMD_REPORT_CALL_RESULT回调函数出发之后，曲线文件就会被赋值为空
                    // 所以为空的情况下说明CMD_REPORT_CALL_CONNECTED回调函数执行要执行接通逻辑
                    if (string.IsNullOrEmpty(curWaveFileName))
                    {
                        ReportCallConnected(callInfo.number, curCorpid, curUserId);
                    }
                    logger.Info($"收到接通回调消息：关联号码为 {callInfo.number}");
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_TRACE)
                {
                    // Trace events reuse msg as a TraceReport_t and return before the broadcast,
                    // so device logs reach only the local log.
                    TraceReport_t traceReport = (TraceReport_t)Marshal.PtrToStructure(msg, typeof(TraceReport_t));
                    var traceText = $"Device Trace:\t{_get_trace_level_string((TRACE_LEVEL_E)traceReport.level)}\t{_get_trace_mod_string((TRACE_MOD_E)traceReport.mod_id)}\t{traceReport.content}\r\n";
                    logger.Info($"收到设备日志消息：{traceText}");
                    return;
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_NOT_BEEN_ANSWERED)
                {
                    callBackMessage.callbackType = CallBackMessageType.CallNotAnswered;
                    // No-answer stops the capture but keeps the file name. The last-call record
                    // for an unconnected state clears it later without converting the file.
                    StopRecording(REPORT_CMD_E.CMD_REPORT_CALL_NOT_BEEN_ANSWERED);
                    logger.Info($"收到通话未被接听回调消息：关联号码为 {callInfo.number}");
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_LAST_CALL_RECORD)
                {
                    CallRecord_t callRecord = (CallRecord_t)Marshal.PtrToStructure(msg, typeof(CallRecord_t));
                    try
                    {
                        // LastCallRecord fills callBackMessage with the record fields before any
                        // file work. If it throws, nothing is broadcast; if it returns false, the
                        // filled message is still broadcast.
                        LastCallRecord(callRecord, callBackMessage);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "LastCallRecord 函数执行错误");
                        return;
                    }
                }
                else if (msgType == REPORT_CMD_E.CMD_CONTROL_CALL_WAITING_LOG_REPORT)
                {
                    CallRecord_t callRecord = (CallRecord_t)Marshal.PtrToStructure(msg, typeof(CallRecord_t));
                    try
                    {
                        // Handled like a last-call record, but broadcast as MissCallRecord and
                        // with no audio file handling.
                        CallWaitingLogReport(callRecord, callBackMessage);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "LastCallRecord 函数执行错误");
                        return;
                    }
                }
                else if (msgType == REPORT_CMD_E.CMD_REPORT_DEVICE_DISCONNECTED_REPORT)
                {
                    logger.Info($"========== device disconnected ==========");

                    // 尝试重连
                    bool result = false;
                    // Clearing the name here makes every other event arriving meanwhile return
                    // early at the top of this method.
                    Program.deviceName = null;
                    // Up to three passes; each pass first checks the name and, if it is still
                    // empty, calls InitAndCheckForOther and sleeps 500 ms. If the first call
                    // restores the name, the second pass sees it and breaks with result true. A
                    // name restored on the third call is seen only by the check after the loop.
                    for (int reConnect = 0; reConnect < 3; reConnect++)
                    {
                        if (string.IsNullOrWhiteSpace(Program.deviceName))
                        {
                            result = false;
                            mainForm.InitAndCheckForOther();
                            Thread.Sleep(500);
                        }
                        else
                        {
                            result = true;
                            break;
                        }
                    }
                    // When reconnection works, the method returns quietly, also when it was the last
                    // retry that set the name again. BoxDisconnected is only broadcast after every
                    // retry has failed.
                    if (result || !string.IsNullOrWhiteSpace(Program.deviceName)) return;
                    // Reached only when all three attempts left the name empty. The device is
                    // released and clients are told the box is gone.
                    mainForm.breakDevice();
                    callBackMessage.callbackType = CallBackMessageType.BoxDisconnected;
                }
                string sendStr = JsonConvert.SerializeObject(callBackMessage, Formatting.Indented);
                Program.wssv.WebSocketServices.Broadcast(sendStr);
            }
            catch(Exception e)
            {
                // Any exception, including a failed marshal, is logged and swallowed, so nothing
                // propagates back into the SDK's callback.
                logger.Error(e, "Echo.StateCallBack error");
            }
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            logger.Info("webSocket收到信息 " + e.Data);
            // Empty or blank frames get no reply at all.
            if (string.IsNullOrWhiteSpace(e.Data))
            {
                return;
            }
            // Code 1 means success. Handlers switch to code 2 with a message on failure, and the
            // reply is always sent at the end.
            RetMessage retMsg = new RetMessage();
            retMsg.code = 1;
            retMsg.msg = "操作成功";
            retMsg.result = new JObject();
            try
            {
                // Any exception thrown while parsing or handling lands in the catch below and is
                // answered with code 2 and the format-error message.
                CallMessage msg = JsonConvert.DeserializeObject<CallMessage>(e.Data);
                if (!string.IsNullOrWhiteSpace(Program.deviceName))
                {
                    if (!Object.Equals(msg.messageType, CallMessageType.CallbackDataToShowOnClient))
                    {
                        // Missing ids are only logged; the command still runs and uses the
                        // previously stored ids.
                        if (string.IsNullOrWhiteSpace(msg.corpid) || string.IsNullOrWhiteSpace(msg.userId))
                        {
                            logger.Info("corpid 和 userId都不能为空; msg.messageType = " + msg.messageType);
                        }
                    }
                    IntPtr ptrToDeviceInfo = new IntPtr();
                    // 判断话机类型（因为EV785这个25s服务回调函数有问题，所以强行屏蔽回调，所以返回cb,ccid时候需要特别判断一下，否则客户端在没接收到回调的情况下拿不到cb的值）

                    Boolean hasProductInfo = GetProductInfos_Multi(Program.deviceName, ref ptrToDeviceInfo);
                    ProductInfo productInfo = new ProductInfo();
                    if (hasProductInfo)
                    {
                        productInfo = (ProductInfo)Marshal.PtrToStructure(ptrToDeviceInfo, typeof(ProductInfo));
                    }
                        switch (msg.messageType)
                        {
                            case CallMessageType.Initialize:
                                // Inside this branch the device name is already non-empty, so
                                // success is true.
                                retMsg.result["success"] = !string.IsNullOrWhiteSpace(Program.deviceName);
                                // Both ids must be present to replace the stored pair. A command
                                // carrying only one of them keeps the previous pair.
                                if (!string.IsNullOrEmpty(msg.corpid)
                                   && !string.IsNullOrEmpty(msg.userId))
                                {
                                    curCorpid = msg.corpid;
                                    curUserId = msg.userId;
                                }
                                // 初始化连接状态，如果连接正常，回显ccid
                                if (!string.IsNullOrWhiteSpace(Program.deviceName))
                                {
                                    IntPtr ptrToSimService = new IntPtr();
                                    // The SIM card id is echoed when the SIM service can be read,
                                    // otherwise it is an empty string.
                                    bool hasSimService = GetSIMService_Multi(Program.deviceName, ref ptrToSimService);
                                    if (hasSimService)
                                    {
                                        SIMService_t sIMService = (SIMService_t)Marshal.PtrToStructure(ptrToSimService, typeof(SIMService_t));
                                        retMsg.result["ccid"] = sIMService.sim_ccid;
                                    }
                                    else
                                    {
                                        retMsg.result["ccid"] = "";
                                    }
                                // 回显当前模式
                                string cbmode = "";
                                // cbName is "EV785" only for that model name; every other model
                                // reports an empty string.
                                if (Object.Equals(productInfo.model_name, "EV785")) {
                                    cbmode = "EV785";
                                }
                                retMsg.result["cbName"] = cbmode;
                                
                                }
                                else
                                {
                                    retMsg.result["ccid"] = "";
                                    retMsg.result["cbName"] = "";
                                }
                                break;
                            case CallMessageType.IsDeviceConnected:
                                Boolean isConnect = IsDeviceConnected_Multi(Program.deviceName);
                                retMsg.result["success"] = isConnect;
                                break;
                            case CallMessageType.IsExistUnexecutedCommand:
                                Boolean isExistUnexecutedCommand = IsExistUnexecutedCommand();
                                retMsg.result["success"] = isExistUnexecutedCommand;
                                break;
                            case CallMessageType.GetCurrentState:
                                IntPtr ptrToDeviceState = new IntPtr();
                                // When the state query fails, the reply has an empty result and
                                // still reports code 1.
                                bool blonDeviceState = GetDeviceState_Multi(Program.deviceName, ref ptrToDeviceState);
                                if (blonDeviceState)
                                {
                                    DeviceState_t deviceState = (DeviceState_t)Marshal.PtrToStructure(ptrToDeviceState, typeof(DeviceState_t));
                                    retMsg.result["state"] = ((DEVICE_STATE_E)deviceState.state).ToString();
                                }
                                break;
                            case CallMessageType.Dial:
                                // A missing or blank phone number is rejected with code 2 and no
                                // SDK call.
                                if (string.IsNullOrWhiteSpace((string)msg.message["phoneNumber"]))
                                {
                                    retMsg.code = 2;
                                    retMsg.msg = "拨打电话需要指定目标电话号码";
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(msg.corpid)
                                    && !string.IsNullOrEmpty(msg.userId))
                                    {
                                        curCorpid = msg.corpid;
                                        curUserId = msg.userId;
                                    }
                                    // Dialing does not record; recording begins when the ring-back
                                    // event arrives in StateCallBack.
                                    bool blonDial = Dail((string)msg.message["phoneNumber"], curCorpid, curUserId);
                                    retMsg.result["success"] = blonDial;
                                }
                                break;
                            case CallMessageType.Answer:
                                if (!string.IsNullOrEmpty(msg.corpid)
                                    && !string.IsNullOrEmpty(msg.userId))
                                {
                                    curCorpid = msg.corpid;
                                    curUserId = msg.userId;
                                }
                                // Answer starts its own recording after the SDK accepts the
                                // answer, using the ids stored just above.
                                bool blonAnswer = Answer((string)msg.message["phoneNumber"], curCorpid, curUserId);
                                retMsg.result["success"] = blonAnswer;
                                break;
                            case CallMessageType.HungUp:
                                // The phone number argument is not used by HungUp; it ends
                                // whatever call the device has.
                                bool blonHangUp = HungUp((string)msg.message["phoneNumber"]);
                                retMsg.result["success"] = blonHangUp;
                                break;
                            // Accepted with no action, so the reply is code 1 with an empty
                            // result.
                            case CallMessageType.SendInstructionToDevice:
                                break;
                            case CallMessageType.CallbackDataToShowOnClient://回调数据显示客户端
                                // Stores client-supplied counters in shared Program fields;
                                // nothing is sent to the device.
                                Program.callTime = (string)msg.message["callTime"];
                                Program.callCount = (string)msg.message["callCount"];
                                Program.successCallCount = (string)msg.message["successCallCount"];
                                break;
                            // 增加发送DTMF
                            case CallMessageType.DTMF:
                                // DTMF runs in line, so its code and msg are set before the
                                // reply is sent.
                                {
                                    // Already guaranteed by the outer check, so this block always
                                    // runs.
                                    if (!string.IsNullOrWhiteSpace(Program.deviceName))
                                    {
                                        var pDTMF = (string)msg.message["number"];
                                        if (string.IsNullOrWhiteSpace(pDTMF))
                                        {
                                            retMsg.msg = "DTMF值不能为空!";
                                            retMsg.code = 2;
                                        }
                                        else if (pDTMF.Length > 1)
                                        {
                                            // Exactly one character is accepted. For example "12"
                                            // is rejected, while "5" goes on to the SDK.
                                            retMsg.msg = "单词发送DTMF字符长度不能大于1!";
                                            retMsg.code = 2;
                                        }
                                        else
                                        {
                                            // The character code is sent as a byte; for example
                                            // '5' is sent as 53 and '#' as 35.
                                            bool blonDtmf = SmartPhoneBoxSDK.SendDTMF_Multi(Program.deviceName, (byte)pDTMF.ToCharArray()[0]);
                                            if (!blonDtmf)
                                            {
                                                retMsg.msg = "发送DTMF失败!";
                                                retMsg.code = 2;
                                            }
                                        }
                                    }
                                }
                                break;
                            case CallMessageType.CBNext:
                                bool canNextCb = false;
                                // Program.ccIdList holds the history of card ids visited. The
                                // first call seeds it with the current id.
                                if (!string.IsNullOrWhiteSpace(Program.cbId) && Program.ccIdList.Count == 0)
                                {
                                    Program.ccIdList.Add(Program.cbId);
                                }
                                // Trace: cbId "1" and an empty list give ["1"]; Count is 1, so the
                                // box switches. If cbId becomes "2", the next call appends it to
                                // give ["1","2"], and since cbId is not the first entry it
                                // switches again. When cbId is back at "1", it is appended and
                                // equals the first entry, so switching continues only while
                                // isSimSignal is false.
                                if (Program.ccIdList.Count > 0)
                                {
                                    string cb = Program.ccIdList[Program.ccIdList.Count - 1].ToString();
                                    if (cb != Program.cbId)
                                    {
                                        Program.ccIdList.Add(Program.cbId);
                                    }
                                    if (Program.cbId != Program.ccIdList[0]
                                        || Program.ccIdList.Count == 1 || !Program.isSimSignal)
                                    {
                                        //SIMCB_Real(必须用节点的isSimSignal)
                                        canNextCb = SmartPhoneBoxSDK.SIMCB_SwitchNext_Multi(Program.deviceName);
                                    }
                                }
                                if (canNextCb)
                                {
                                    IntPtr ptrToSimService = new IntPtr();
                                    // cbId is updated only if the current card can be read;
                                    // otherwise it keeps the old value and the next CBNext
                                    // compares against that.
                                    bool iSIMCB_GetCurSIM = SIMCB_GetCurSIM_Multi(Program.deviceName, ref ptrToSimService);
                                    if (iSIMCB_GetCurSIM)
                                    {
                                        SIMCBCur sIMCBCur = (SIMCBCur)Marshal.PtrToStructure(ptrToSimService, typeof(SIMCBCur));
                                        Program.cbId = Convert.ToString(sIMCBCur.simid);
                                    }
                                    IntPtr ptrToCBService = new IntPtr();
                                    bool hasSimService = GetSIMService_Multi(Program.deviceName, ref ptrToCBService);
                                    if (hasSimService)
                                    {
                                        SIMService_t sIMServiceCB = (SIMService_t)Marshal.PtrToStructure(ptrToCBService, typeof(SIMService_t));
                                        retMsg.result["ccid"] = sIMServiceCB.sim_ccid;
                                    }
                                    // success is set only when a switch happened, but cBNext is
                                    // always present, true or false.
                                    retMsg.result["success"] = canNextCb;
                                }
                                retMsg.result["cBNext"] = canNextCb;
                                break;
                            default:
                                // An unrecognised message type is answered with code 2.
                                retMsg.code = 2;
                                retMsg.msg = "消息类型不存在";
                                break;
                        }
                }
                else
                {
                    // Without a device name every command fails with code 2, including
                    // CallbackDataToShowOnClient, which does not touch the device.
                    logger.Error("话机初始化失败！ ir = " + Program.deviceName);
                    retMsg.code = 2;
                    retMsg.msg = "话机初始化失败";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "信息格式错误");
                retMsg.code = 2;
                retMsg.msg = "信息格式错误";
            }
            // Unlike the broadcasts in StateCallBack, this reply goes only to the session that
            // sent the command.
            Send(JsonConvert.SerializeObject(retMsg, Formatting.Indented));
        }

        // 拨号
        private static bool Dail(string phoneNumber, string corpid, string userId)
        {
            // 避免拨号重复创建 Recording，故拨号时不开启录音
            bool blLDial = Dial_Multi(Program.deviceName, phoneNumber);
            // corpid and userId are not used here; recording picks up the shared ids later, at
            // ring-back.
            return blLDial;
        }

        //呼出响铃回调
        private static bool RingBackCallBack(string phoneNumber, string corpid, string userId)
        {
            logger.Info("电话号码：" + phoneNumber + "正在呼出");
            // The result of StartRecord is not checked, and the return value of this method is
            // ignored by StateCallBack. An exception from StartRecord reaches StateCallBack's
            // catch and stops the broadcast.
            StartRecord(corpid, userId);
            logger.Info("RingBackCallBack(string phoneNumber, string corpid, string userId) 方法中 curWaveFileName = " + curWaveFileName);
            return true;
        }

        //接通通话回调
        private static bool ReportCallConnected(string phoneNumber, string corpid, string userId)
        {
            logger.Info("电话号码：" + phoneNumber + "接通");
            // Reached only from the CONNECTED event when no recording name is pending.
            StartRecord(corpid, userId);
            logger.Info("ReportCallConnected(string phoneNumber, string corpid, string userId) 方法中 curWaveFileName = " + curWaveFileName);
            return true;
        }

        /// <summary>
        /// 开启本地录音功能
        /// </summary>
        private static bool StartRecord(string corpid, string userId)
        {
            // Any capture still running is stopped and disposed first, so a new call does not
            // leave the previous capture running.
            wavIn?.StopRecording();
            wavIn?.Dispose();
            // The Audio folder sits under the process's current directory. CreateDirectory does
            // nothing if the folder already exists.
            string audioPath = Path.Combine(System.Environment.CurrentDirectory, "Audio");
            Directory.CreateDirectory(audioPath);
            // Milliseconds since the Unix epoch in UTC form the last name part. For example, corp
            // "c1", user "u1" and 1000 ms give "c1@#u1@#out@#1000".
            var ts = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1));
            // A user id containing a character from U+4E00 to U+9FA5 is replaced by its
            // 32-character MD5 hex string before building the name. Both branches then use the
            // same format.
            var hasChinese = HasChinese(userId);
            if (hasChinese)
            {
                userId = GetMD5HashString(Encoding.UTF8, userId);
                curWaveFileName = $"{corpid}@#{userId}@#out@#{(long)ts.TotalMilliseconds}";
            }
            else
            {
                curWaveFileName = $"{corpid}@#{userId}@#out@#{(long)ts.TotalMilliseconds}";
            }
            var path = Path.Combine(audioPath, curWaveFileName + ".wav");
            // Ids containing separators or ".." can resolve outside the Audio folder. Such a path
            // clears the name and returns false without creating a capture.
            if (!IsInsideFolder(audioPath, path))
            {
                logger.Error("录音文件路径不在录音目录内：" + curWaveFileName);
                curWaveFileName = null;
                return false;
            }
            wavIn = new WaveInEvent();
            // Each input device is matched by its product name concatenated with its product GUID
            // against Program.recordDeviceName. With no match, the capture keeps its default
            // device number.
            if (WaveIn.DeviceCount > 0)
            {
                for (int num = 0; num < WaveIn.DeviceCount; num++)
                {
                    WaveInCapabilities x = WaveIn.GetCapabilities(num);
                    if (Program.recordDeviceName.Equals(x.ProductName + x.ProductGuid))
                    {
                        wavIn.DeviceNumber = num;
                        logger.Info("User select WaveIn Device name = " + Program.recordDeviceName);
                        break;
                    }
                }
            }
            // The WAV file is created at once in the capture's wave format, so the file exists
            // even if recording fails to start.
            var writer = new WaveFileWriter(path, wavIn.WaveFormat);
            wavIn.DataAvailable += (s, a) =>
            {
                // Only the BytesRecorded portion of each buffer is valid, so only that many bytes
                // are written.
                writer.Write(a.Buffer, 0, a.BytesRecorded);
            };
            // The writer is disposed when recording stops, which finishes the WAV header.
            // LastCallRecord reads the file only after that. The handler disposes the capture that
            // stopped, and clears the field only while it still holds that capture.
            wavIn.RecordingStopped += (s, a) =>
            {
                writer?.Dispose();
                writer = null;
                ((WaveInEvent)s).Dispose();
                if (wavIn == s) wavIn = null;
            };
            try
            {
                // If starting fails, the writer is closed and the exception rethrown to the
                // caller. The new capture stays in wavIn.
                wavIn.StartRecording();
            }
            catch
            {
                writer.Dispose();
                throw;
            }
            return true;
        }

        /// <summary>
        /// 判断文件名是否包含中文
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool HasChinese(string str)
        {
            // True if any character falls in the range, for example "ab中" matches. A null string
            // makes Regex.IsMatch throw ArgumentNullException.
            return Regex.IsMatch(str, @"[\u4e00-\u9fa5]");
        }

        /// <summary>
        /// 判断文件路径是否位于指定目录内
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            // A single trailing separator is forced so that a sibling such as "Audio2\x.wav" does
            // not pass as a prefix match of "Audio\". The comparison ignores case.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 获取字符串的MD5值,且32位长度;
        /// </summary>
        /// <param name="encode">传入字符串采用的编码</param>
        /// <param name="sourceStr">要加密的字符串</param>
        /// <returns></returns>
        public static string GetMD5HashString(Encoding encode, string sourceStr)
        {
            StringBuilder sb = new StringBuilder();

            using (var hash = MD5.Create())
            {
                // MD5 gives 16 bytes, and "x2" turns each into two lowercase hex digits, for 32
                // characters in all.
                byte[] data = hash.ComputeHash(encode.GetBytes(sourceStr));
                for (int i = 0; i < data.Length; i++)
                {
                    sb.Append(data[i].ToString("x2"));
                }
            }

            return sb.ToString();
        }

        private static bool Answer(string phoneNumber, string corpid, string userId)
        {
            // Recording is set up only after the SDK accepts the answer. The name it sets makes
            // the following CONNECTED event skip ReportCallConnected.
            bool ret = Answer_Multi(Program.deviceName);
            if (ret)
            {
                logger.Info("正在接听：" + phoneNumber);
                logger.Info("接听电话开始录音");
                // Same setup as StartRecord, including the "out" tag in the name. A rejected path
                // here still returns the answer result, which is true.
                wavIn?.StopRecording();
                wavIn?.Dispose();
                string audioPath = Path.Combine(System.Environment.CurrentDirectory, "Audio");
                Directory.CreateDirectory(audioPath);
                var ts = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1));
                var hasChinese = HasChinese(userId);
                if (hasChinese)
                {
                    userId = GetMD5HashString(Encoding.UTF8, userId);
                    curWaveFileName = $"{corpid}@#{userId}@#out@#{(long)ts.TotalMilliseconds}";
                }
                else
                {
                    curWaveFileName = $"{corpid}@#{userId}@#out@#{(long)ts.TotalMilliseconds}";
                }
                var path = Path.Combine(audioPath, curWaveFileName + ".wav");
                if (!IsInsideFolder(audioPath, path))
                {
                    logger.Error("录音文件路径不在录音目录内：" + curWaveFileName);
                    curWaveFileName = null;
                    return ret;
                }
                wavIn = new WaveInEvent();
                if (WaveIn.DeviceCount > 0)
                {
                    for (int num = 0; num < WaveIn.DeviceCount; num++)
                    {
                        WaveInCapabilities x = WaveIn.GetCapabilities(num);
                        if (Program.recordDeviceName.Equals(x.ProductName + x.ProductGuid))
                        {
                            wavIn.DeviceNumber = num;
                            logger.Info("User select WaveIn Device name = " + Program.recordDeviceName);
                            break;
                        }
                    }
                }
                // The writer and handlers follow StartRecord: buffers append to the WAV, and
                // stopping closes the writer and disposes the capture.
                var writer = new WaveFileWriter(path, wavIn.WaveFormat);
                wavIn.DataAvailable += (s, a) =>
                {
                    writer.Write(a.Buffer, 0, a.BytesRecorded);
                };
                wavIn.RecordingStopped += (s, a) =>
                {
                    writer?.Dispose();
                    writer = null;
                    ((WaveInEvent)s).Dispose();
                    if (wavIn == s) wavIn = null;
                };
                try
                {
                    // An exception here goes to OnMessage's catch, so the client gets code 2 even
                    // though the call was answered.
                    wavIn.StartRecording();
                }
                catch
                {
                    writer.Dispose();
                    throw;
                }
                logger.Info("Answer(string phoneNumber, string corpid, string userId) 方法中 curWaveFileName = " + curWaveFileName);
            }
            return ret;
        }

        private static bool HungUp(string phoneNumber)
        {
            // SDK exceptions are logged and leave ret false, so the capture keeps running in that
            // case.
            bool ret = false;
            try
            {
                ret = HangUp_Multi(Program.deviceName);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "捕获了SDK错误");
            }

            if (ret)
            {
                // The capture stops only after a successful hangup, and curWaveFileName is kept
                // for the last-call record. The hangup event will also call StopRecording.
                if (wavIn != null)
                {
                    try
                    {
                        wavIn?.StopRecording();
                    }
                    catch (Exception e)
                    {
                        logger.Error("CallMessageType.HungUp StopRecording " + e.Message);
                        logger.ErrorException("CallMessageType.HungUp StopRecording ", e);
                        wavIn?.Dispose();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 停止录音
        /// </summary>
        private static void StopRecording(REPORT_CMD_E msgType)
        {
            // msgType only selects which log text describes a failure.
            if (wavIn != null)
            {
                try
                {
                    wavIn?.StopRecording();
                    // The field is cleared so the next call starts with a fresh capture. The
                    // RecordingStopped handler then disposes the capture that stopped.
                    wavIn = null; // 设置为空值，防止下一次拨号发生冲突
                }
                catch (Exception e)
                {
                    if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_NOT_BEEN_ANSWERED)
                    {
                        logger.Error("REPORT_CMD_E.CMD_REPORT_CALL_NOT_BEEN_ANSWERED StopRecording " + e.Message);
                        logger.ErrorException("REPORT_CMD_E.CMD_REPORT_CALL_NOT_BEEN_ANSWERED StopRecording", e);
                    }
                    else if (msgType == REPORT_CMD_E.CMD_REPORT_CALL_HANGUP)
                    {
                        logger.Error("REPORT_CMD_E.CMD_REPORT_CALL_HANGUP StopRecording " + e.Message);
                        logger.ErrorException("REPORT_CMD_E.CMD_REPORT_CALL_HANGUP StopRecording ", e);
                    }
                    else
                    {
                        logger.Error("Echo.StopRecording other unkown error" + e.Message);
                        logger.ErrorException("Echo.StopRecording other unkown error", e);
                    }
                    // On failure the field is not cleared, so the next StartRecord or Answer stops
                    // and disposes it again before replacing it.
                    wavIn?.Dispose();
                }
            }
        }

        /// <summary>
        /// 关闭蓝牙对讲
        /// </summary>
        private static void closeHeadsetAudioChannel()
        {
            // Passes 0 to the SDK for this device; openHeadsetAudioChannel passes 1.
            SmartPhoneBoxSDK.SetAudioEnable_Channel_To_Headset_Multi(Program.deviceName, 0);
        }

        private static void openHeadsetAudioChannel()
        {
            SmartPhoneBoxSDK.SetAudioEnable_Channel_To_Headset_Multi(Program.deviceName, 1);
        }

        /// <summary>
        /// 挂电话回调方法处理
        /// </summary>
        private static void HungUpCallBack(string phoneNumber)
        {
            logger.Info("执行HungUpCallBack逻辑");

            // HungUpCallBack 这个方法用于挂电话失败时，进行停止录音功能
            StopRecording(REPORT_CMD_E.CMD_REPORT_CALL_HANGUP);
        }

        /// <summary>
        /// 通话接通回调方法处理
        /// </summary>
        /// <param name="phoneNumber"></param>
        private static void CallCnnectedCallBack(string phoneNumber)
        {
            // Only logs.
            logger.Info("电话号码：" + phoneNumber + "接通回调");
        }

        //(客户端上报)最后一次通话回调，需要往父应用提供有效截取的录音文件
        private static bool LastCallRecord(CallRecord_t callRecord, CallBackMessage callBackMessage)
        {
            string call_type = "";
            string number = callRecord.number;
            string phone_state = "";
            string startTime = callRecord.startTime.ToString();
            string endTime = callRecord.endTime.ToString();
            string answerTime = callRecord.answerTime.ToString();
            // call_type 0 maps to outgoing and 1 to incoming. Any other value leaves an empty
            // string.
            if (callRecord.call_type == 0)
            {
                call_type = "去电";
            }
            else if (callRecord.call_type == 1)
            {
                call_type = "来电";
            }
            // States 0 to 3 map to not rung, not connected, connected and missed. Any other value
            // leaves an empty string, which does not match the early-return check below and so
            // goes on to file handling.
            if (callRecord.connected_state == 0)
            {
                phone_state = "未振铃";
            }
            else if (callRecord.connected_state == 1)
            {
                phone_state = "未接通";
            }
            else if (callRecord.connected_state == 2)
            {
                phone_state = "接通";
            }
            else if (callRecord.connected_state == 3)
            {
                phone_state = "错过";
            }
            var recordText = $"LastCallRecord :\r\n类型\t\t{call_type}\r\n状态\t\t{phone_state}\r\n开始时间\t{startTime}\r\n接听时间\t{answerTime}\r\n结束时间\t{endTime}\r\n号码\t\t{number}\r\n";
            logger.Info($"收到通话记录回调消息：信息为 {recordText}");
            callBackMessage.callbackType = CallBackMessageType.CallRecord;
            callBackMessage.message["callType"] = call_type;
            callBackMessage.message["number"] = number;
            callBackMessage.message["connectState"] = phone_state;
            callBackMessage.message["startTime"] = startTime;
            callBackMessage.message["endTime"] = endTime;
            callBackMessage.message["answerTime"] = answerTime;

            // Calls that never connected clear the name without converting, so their WAV stays in
            // the Audio folder and the record is broadcast without a recordUrl.
            if (phone_state.Equals("未接通") || phone_state.Equals("错过") || phone_state.Equals("未振铃"))
            {
                curWaveFileName = null;
                return true;
            }

            if (string.IsNullOrWhiteSpace(curWaveFileName))
            {
                logger.Error("curWaveFileName 文件地址为空");
                return true;
            }

            // A normal name splits into four parts: corp, user, "out" and milliseconds. With both
            // ids empty, "@#@#out@#1000" gives ["out","1000"], and the two-part case below
            // rebuilds corp and user from the stored ids or from fixed fail markers. Three parts
            // return false, which keeps the name and broadcasts the record without a URL.
            string[] arr = curWaveFileName.Split(new string[] { "@#" }, StringSplitOptions.RemoveEmptyEntries);

            if (arr.Length < 4)
            {
                logger.Error("curWaveFileName格式出错：" + curWaveFileName + ".wav");
                if (arr.Length == 2)
                {
                    string[] temp = arr;
                    arr = new string[4];

                    if (!string.IsNullOrEmpty(curCorpid)
                        && !string.IsNullOrEmpty(curUserId))
                    {
                        arr[0] = curCorpid;
                        arr[1] = curUserId;
                    }
                    else
                    {
                        arr[0] = "failCoprid";
                        arr[1] = "failUserId";
                    }
                    arr[2] = temp[0];
                    arr[3] = temp[1];
                }
                else
                {
                    return false;
                }
            }

            // The half-second pause happens on the SDK callback thread and delays the broadcast by
            // that much.
            System.Threading.Thread.Sleep(500);
            var baseDir = System.IO.Path.Combine(System.Environment.CurrentDirectory, "Audio");
            // wav 文件的绝对路径
            var strWav = System.IO.Path.Combine(baseDir, curWaveFileName + ".wav");
            // 对象存储按照约定需要存储的对象的Key 例如 callCenter/corpid/userID_width(采样率).mp3
            var ossKey = "callcenter/" + arr[0] + "/" + arr[1] + "_" + arr[2] + arr[3] + ".mp3";

            // mp3文件的绝对路径
            var strMp3 = System.IO.Path.Combine(baseDir, curWaveFileName + ".mp3");
            // The MP3 is written beside the WAV at 128 kbps, and both files remain on disk. A
            // missing or unreadable WAV throws out to StateCallBack, so the name stays set and
            // nothing is broadcast.
            using (var reader = new AudioFileReader(strWav))
            using (var writer = new LameMP3FileWriter(strMp3, reader.WaveFormat, 128))
            {
                reader.CopyTo(writer);
            }
            logger.Info("录音文件转mp3文件成功，文件名：" + curWaveFileName);

            try
            {
                // When the upload cannot be started, the record is sent without a recordUrl, as for
                // a record with no file name.
                AliyunOssService.AsyncPutObject(strMp3, ossKey);
            }
            catch (Exception)
            {
                logger.Error("往阿里云上传语音失败，文件" + curWaveFileName);
                curWaveFileName = null;
                return true;
            }

            // The URL is built from the bucket name, the endpoint and the key, without waiting for
            // the upload to finish.
            callBackMessage.message["recordUrl"] = "https://" + AliyunOssConfig.BucketName + "." + AliyunOssConfig.EndpointWithoutSchema + "/" + ossKey;
            logger.Info("录音文件上传到OSS成功，文件路径：" + callBackMessage.message["recordUrl"]);
            // Clearing the name lets the next CONNECTED event without a prior ring-back or answer
            // start a fresh recording.
            curWaveFileName = null;
            return true;
        }

        /// <summary>
        /// Maps the record the same way as LastCallRecord but leaves curWaveFileName and any audio
        /// file untouched. It always returns true.
        /// </summary>
        private static bool CallWaitingLogReport(CallRecord_t callRecord, CallBackMessage callBackMessage)
        {
            string call_type = "";
            string number = callRecord.number;
            string phone_state = "";
            string startTime = callRecord.startTime.ToString();
            string endTime = callRecord.endTime.ToString();
            string answerTime = callRecord.answerTime.ToString();
            if (callRecord.call_type == 0)
            {
                call_type = "去电";
            }
            else if (callRecord.call_type == 1)
            {
                call_type = "来电";
            }
            if (callRecord.connected_state == 0)
            {
                phone_state = "未振铃";
            }
            else if (callRecord.connected_state == 1)
            {
                phone_state = "未接通";
            }
            else if (callRecord.connected_state == 2)
            {
                phone_state = "接通";
            }
            else if (callRecord.connected_state == 3)
            {
                phone_state = "错过";
            }
            var recordText = $"LastCallRecord :\r\n类型\t\t{call_type}\r\n状态\t\t{phone_state}\r\n开始时间\t{startTime}\r\n接听时间\t{answerTime}\r\n结束时间\t{endTime}\r\n号码\t\t{number}\r\n";
            logger.Info($"收到通话记录回调消息：信息为 {recordText}");
            callBackMessage.callbackType = CallBackMessageType.MissCallRecord;
            callBackMessage.message["callType"] = call_type;
            callBackMessage.message["number"] = number;
            callBackMessage.message["connectState"] = phone_state;
            callBackMessage.message["startTime"] = startTime;
            callBackMessage.message["endTime"] = endTime;
            callBackMessage.message["answerTime"] = answerTime;
            return true;
        }
    }
}
