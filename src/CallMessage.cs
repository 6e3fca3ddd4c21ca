/*
 * Data shapes for JSON exchanged with the web page: CallMessage carries an incoming command type,
 * corp and user ids and a free-form payload, CallBackMessage carries a device event pushed to the
 * page, and RetMessage is the reply to a command.
 */
using Newtonsoft.Json.Linq;

namespace ZalnoRo
{
    /// <summary>
    /// 网页通过 WebSocket 发来的指令
    /// </summary>
    public class CallMessage
    {
        public CallMessageType messageType { get; set; }
        public string corpid { get; set; }
        public string userId { get; set; }
        public JObject message { get; set; }
    }

    /// <summary>
    /// Members have no explicit values, so numbers follow declaration order (Initialize is 0,
    /// CBNext is 10); inserting or reordering members changes them.
    /// </summary>
    public enum CallMessageType
    {
        Initialize,
        IsDeviceConnected,
        IsExistUnexecutedCommand,
        GetCurrentState,
        Dial,
        Answer,
        HungUp,
        SendInstructionToDevice,
        CallbackDataToShowOnClient,
        DTMF,
        CBNext
    }

    /// <summary>
    /// 向网页广播的话机事件
    /// </summary>
    public class CallBackMessage
    {
        public CallBackMessageType callbackType { get; set; }
        public JObject message { get; set; }
    }

    /// <summary>
    /// The same ordering rule holds: Idel is 0 and ProductInfo is 11.
    /// </summary>
    public enum CallBackMessageType
    {
        Idel,
        Dailin,
        DailinEnd,
        CallOutGoing,
        CallRingBack,
        CallConnected,
        CallNotAnswered,
        CallRecord,
        MissCallRecord,
        BoxDisconnected,
        BoxReconnected,
        ProductInfo
    }

    /// <summary>
    /// 每条指令的回复
    /// </summary>
    public class RetMessage
    {
        public int code { get; set; }
        public string msg { get; set; }
        public JObject result { get; set; }
    }
}
