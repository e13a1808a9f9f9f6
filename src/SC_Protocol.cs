/*
 * Defines the messages the server sends to the client as nested classes. Each class derives from
 * BaseProtocol and passes its MsgTypeDefine code to the base constructor. In each Pack, the public
 * fields are written in a fixed order into a new PackPacket through Push calls, and
 * base.MakePacket runs last before the packet is returned. UnPack reads the same fields in the
 * same order from an UnPackPacket built over the received bytes, returning false at the first Pop
 * that fails. No tags separate fields, so the Push order in Pack and the Pop order in UnPack must
 * stay identical. Lists carry a one-byte count, long text a two-byte length, and names a
 * fixed-width buffer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Only a container: it has no members of its own besides the nested message classes, so every type
/// is reached as SC_Protocol.Name.
/// </summary>
public class SC_Protocol
{
    //心跳 请求
    public class HeartBeat : BaseProtocol
    {
        /// <summary>
        /// Carries no payload; the message type code passed to the base constructor is the only
        /// thing that identifies it.
        /// </summary>
        public HeartBeat()
            : base((byte)MsgTypeDefine.SC_HeartBeat)
        {
        }
        /// <summary>
        /// The payload is empty, so MakePacket runs on a packet to which nothing has been pushed.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();

            base.MakePacket(packet);            
            return packet;
        }
        /// <summary>
        /// Reads no fields. It returns true once the UnPackPacket has been constructed over the
        /// bytes.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            return true;
        }
    }

    //请求连接时返回
    public class ConncetedServerResult : BaseProtocol
    {
        /// <summary>
        /// Only kError is given an explicit value, so the others follow on as 1, 2 and 3. Here zero
        /// means failure, whereas most result enums below put success at zero.
        /// </summary>
        public enum Result
        {
            kError = 0,             //出错
            kSuccess,               //成功
            kBeyondMaxClients,      //达到最大连接数
            kOtherFaliure,          //其他原因
        }

        /// <summary>
        /// Sent as a single byte. UnPack casts the byte straight back without range checking, so a
        /// byte such as 9 yields a Result value that has no name.
        /// </summary>
        public Result m_result;
        /// <summary>
        /// Starts as an empty string so that Pack has a string to encode even when no key has been
        /// assigned.
        /// </summary>
        public string m_key = string.Empty;
        public ConncetedServerResult()
            : base((byte)MsgTypeDefine.SC_ConnectedServer)
        {
        }
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);

            // The key always occupies exactly 16 bytes on the wire, whatever the string's length,
            // because UnPack pops exactly 16 back.
            byte[] key = new byte[16];
            NetFunction.Convert2Bytes(m_key, ref key);
            // Payload is 1 result byte followed by the 16 key bytes: 17 bytes in all.
            packet.PushByteArray(key, 16);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            // The result is popped into a local byte and then cast, because a ref argument must
            // match the parameter type exactly and m_result is an enum.
            byte Res = 0;
            if (!packet.PopByte(ref Res)) return false;
            m_result = (Result)Res;

            byte[] key = new byte[16];
            // The width must stay 16 to match Pack; if fewer than 16 bytes remain, the method
            // stops here and m_key keeps its previous value.
            if(!packet.PopByteArray(ref key,16))return false;
            NetFunction.Convert2String(key, ref m_key);
            return true;
        }
    }

    //用户注册返回
    public class RegisterAccountResult : BaseProtocol
    {
        /// <summary>
        /// Zero is success here, unlike ConncetedServerResult; kMaxLimit comes after kOtherFail and
        /// so travels as 3.
        /// </summary>
        public enum Result
        {
            kSuccess = 0,           //成功
            kAccountExist,          //重复的账户
            kOtherFail,
            kMaxLimit,              //注册账户达到最大限制
        }

        public Result m_result;
        public RegisterAccountResult()
            : base((byte)MsgTypeDefine.SC_RegisterAccount)
        {
        }
        /// <summary>
        /// Payload is a single result byte.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);            
            byte Ret = 0;
            if (!packet.PopByte(ref Ret)) return false;
            m_result = (Result)Ret;
            return true;
        }
    }

    //用户登陆返回
    public class LoginResult : BaseProtocol
    {
        /// <summary>
        /// Values run 0 through 3 in declaration order. Inserting a member before kAccountError
        /// would shift the codes that both ends exchange.
        /// </summary>
        public enum Result
        {
            kSuccess = 0,           //登陆成功
            kLoggedIn,              //重复登陆
            kNotExist,              //账户不存在
            kAccountError,          //账户信息错误
        }
        public Result m_result;
        public byte m_state;        //连接状态  0登陆状态  1刚连接状态   2刚链接状态 服务器已经创建了此账户                                    
        public ulong m_userID;
        public LoginResult()
            : base((byte)MsgTypeDefine.SC_Login)
        {
        }
        /// <summary>
        /// Layout is result byte, state byte, then the 8-byte user ID: 10 bytes of payload.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            packet.PushByte(m_state);
            packet.PushUInt64(m_userID);         
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);

            byte Res = 0;
            if (!packet.PopByte(ref Res)) return false;
            m_result = (Result)Res;

            // m_state and m_userID are filled by ref directly, since their field types already
            // match the Pop parameters.
            if (!packet.PopByte(ref m_state)) return false;
            if (!packet.PopUInt64(ref m_userID)) return false;
            return true;
        }
    }

    //用户退出返回
    public class LogOutResult : BaseProtocol
    {
        /// <summary>
        /// Two outcomes only: 0 for success and 1 for failure.
        /// </summary>
        public enum Result
        {
            kSuccess = 0,
            kFail,
        }

        public Result m_result;
        public LogOutResult()
            : base((byte)MsgTypeDefine.SC_LogOut)
        {
        }
        /// <summary>
        /// Payload is a single result byte.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte Res = 0;
            if (!packet.PopByte(ref Res)) return false;
            m_result = (Result)Res;
            return true;
        }
    }

    //同步玩家数据
    public class SynPlayerData : BaseProtocol
    {
        /// <summary>
        /// Written as the 16 bytes from Guid.ToByteArray and rebuilt with new Guid(byte[]), which
        /// reverses that layout exactly.
        /// </summary>
        public Guid m_InstanceGUID;
        public NetPlayerData m_player = new NetPlayerData();
        public SynPlayerData()
            : base((byte)MsgTypeDefine.SC_SynPlayerData)
        {
        }
        /// <summary>
        /// Fixed 87-byte payload: GUID 16 and name 17 (33), level 2, exp 4, gold 8 (47), unlock VIP
        /// 1, current VIP 1, award count 1 (50), remaining seconds 8, Huafei card 4, login reward
        /// 1, type 1 (64), purchase count 4, VIP expiry 8, head icon 1, gold lock 2, total kill
        /// score 8. Adding a field means adding it at the same position in UnPack.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(m_InstanceGUID.ToByteArray(), 16);

            // Player names use a fixed 17-byte buffer here and in EnterRoomSuccess,
            // NoticeUserEnterRoom and SynLeadboard, whereas NoticeBossDie uses 16.
            byte[] name = new byte[17];
            NetFunction.Convert2Bytes(m_player.m_Name, ref name);
            packet.PushByteArray(name, name.Length);
      
            packet.PushUInt16(m_player.m_iLv);
            packet.PushUInt32(m_player.m_iExp);
            packet.PushUInt64(m_player.m_iGoldCoin); 

            packet.PushByte(m_player.m_iUnlockVIP);         
            // The current VIP value and the player type are narrowed to one byte each on the wire.
            packet.PushByte((byte)m_player.m_iCurVip);
            
            
            packet.PushByte(m_player.m_iAwardNum);
            packet.PushUInt64(m_player.m_iRemainSeconds);
            packet.PushUInt32(m_player.m_iHuafeiCard);
            packet.PushByte(m_player.m_iLoginRewardNum);
            packet.PushByte((byte)m_player.m_type);
            packet.PushUInt32(m_player.m_iPurchaseNum);
            packet.PushUInt64(m_player.m_VipExpireTime);

            packet.PushByte(m_player.m_HeadIconIndex);
            packet.PushUInt16(m_player.m_goldLockPsw);
            packet.PushUInt64(m_player.m_totleKillFishScore);
            base.MakePacket(packet);            
            return packet;
        }
        /// <summary>
        /// Several player fields use Obscured* wrapper types. Those values are popped into plain
        /// locals first and then converted, because a ref argument cannot be a field of a different
        /// type.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] guid = new byte[16];
            if (!packet.PopByteArray(ref guid, 16)) return false;
            m_InstanceGUID = new Guid(guid);

            // The name bytes are consumed here, in wire order, but converted to a string only
            // further down. Deferring the conversion does not move the read position, because the
            // 17 bytes have already been taken.
            byte[] name = new byte[17];
            if (!packet.PopByteArray(ref name, name.Length)) return false;
                     
            if (!packet.PopUInt16(ref m_player.m_iLv)) return false;
            if (!packet.PopUInt32(ref m_player.m_iExp)) return false;

            ulong iGold=0;
            if (!packet.PopUInt64(ref iGold)) return false;
            // Converts the plain ulong into the wrapper type that m_iGoldCoin is declared as.
            m_player.m_iGoldCoin = (CodeStage.AntiCheat.ObscuredTypes.ObscuredULong)iGold;
            if (!packet.PopByte(ref m_player.m_iUnlockVIP)) return false;

            byte iCurVip=0;
            if (!packet.PopByte(ref iCurVip)) return false;
            m_player.m_iCurVip = (CodeStage.AntiCheat.ObscuredTypes.ObscuredByte)iCurVip;

            if (!packet.PopByte(ref m_player.m_iAwardNum)) return false;
            if (!packet.PopUInt64(ref m_player.m_iRemainSeconds)) return false;         

            // If any earlier Pop fails, the method returns before this line, so m_Name is updated
            // only after all the preceding numeric fields have decoded.
            NetFunction.Convert2String(name, ref m_player.m_Name);

            uint hcard = 0;
            if (!packet.PopUInt32(ref hcard)) return false;
            m_player.m_iHuafeiCard = (CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt)hcard;

            if (!packet.PopByte(ref m_player.m_iLoginRewardNum)) return false;

            byte iType = 0;
            if (!packet.PopByte(ref iType)) return false;
            m_player.m_type = (NetPlayerData.Type)iType;

            // The purchase count is popped before the VIP expiry to match Pack's order. It is
            // assigned to the player only after the expiry has been read, which does not affect
            // what is consumed.
            uint iPurchaseNum = 0;
            if (!packet.PopUInt32(ref iPurchaseNum)) return false;

            if (!packet.PopUInt64(ref m_player.m_VipExpireTime)) return false;
            
            m_player.m_iPurchaseNum = (CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt)iPurchaseNum;

            if (!packet.PopByte(ref m_player.m_HeadIconIndex)) return false;
            if (!packet.PopUInt16(ref m_player.m_goldLockPsw)) return false;
            // This is the last field, so the method succeeds only if all 87 bytes were present.
            if (!packet.PopUInt64(ref m_player.m_totleKillFishScore)) return false;
            return true;
        }
    }

    //同步玩家GoldCoin
    public class SynPlayerGoldCoin : BaseProtocol
    {
        public Guid m_InstanceGUID;
        public ulong m_iGoldCoin;
        public SynPlayerGoldCoin()
            : base((byte)MsgTypeDefine.SC_SynPlayerGoldCoin)
        {
        }
        /// <summary>
        /// Payload is the 16-byte instance GUID followed by the 8-byte gold value: 24 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(m_InstanceGUID.ToByteArray(), 16);
            packet.PushUInt64(m_iGoldCoin);            
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] guid = new byte[16];
            if (!packet.PopByteArray(ref guid, 16)) return false;
            m_InstanceGUID = new Guid(guid);

            // The gold value is popped straight into the plain ulong field; no wrapper conversion
            // is needed in this message.
            if (!packet.PopUInt64(ref m_iGoldCoin)) return false;
            return true;
        }
    }

    //同步玩家CostRMB
    public class SynPlayerCostRMB : BaseProtocol
    {       
        public uint m_iCostRMB;
        public SynPlayerCostRMB()
            : base((byte)MsgTypeDefine.SC_SynPlayerCostRMB)
        {
        }
        /// <summary>
        /// Payload is just the 4-byte value.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();           
            packet.PushUInt32(m_iCostRMB);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
           
            if (!packet.PopUInt32(ref m_iCostRMB)) return false;
            return true;
        }
    }

    //同步玩家Pump
    public class SynPlayerPump : BaseProtocol
    {
        /// <summary>
        /// The wire order is m_iPump, m_FishType, then m_SingleFishPump, which is not the order in
        /// which the fields are declared.
        /// </summary>
        public ushort m_iPump;
        public byte m_SingleFishPump=0;
        /// <summary>
        /// Defaults to FishType.None when Pack runs without a fish type being assigned.
        /// </summary>
        public FishType m_FishType = FishType.None;
        public SynPlayerPump()
            : base((byte)MsgTypeDefine.SC_SynPlayerPump)
        {
        }
        /// <summary>
        /// Four bytes in total: 2 for the pump value, 1 for the fish type and 1 for the single-fish
        /// value.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushUInt16(m_iPump);
            packet.PushByte((byte)m_FishType);
            packet.PushByte(m_SingleFishPump);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            if (!packet.PopUInt16(ref m_iPump)) return false;

            // The fish type is popped into a byte and cast, so any byte value becomes a FishType
            // even if no member has that value.
            byte iFish = 0;
            if (!packet.PopByte(ref iFish)) return false;
            m_FishType = (FishType)iFish;
            if (!packet.PopByte(ref m_SingleFishPump)) return false;
            return true;
        }
    }

    //领取补助金返回
    public class NoticeRewardResult : BaseProtocol
    {
        /// <summary>
        /// Success is 0, Failure 1 and AllReward 2, in declaration order.
        /// </summary>
        public enum Result
        {
            Success = 0,        //领取补助金成功
            Failure,         //领取补助金失败
            AllReward,        //补助领光;            
        }
        public Result m_result;
        public byte m_rewardNum = 0;                            //本次领取后剩余的补助次数
        public ushort m_remainingTime;                          //如果Result是AllReward 则为领完的时间，其余情况为0；
        public NoticeRewardResult()
            : base((byte)MsgTypeDefine.SC_NoticeReward)
        {
        }
        /// <summary>
        /// Payload is result byte, remaining-count byte, then the 2-byte time: 4 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            packet.PushByte(m_rewardNum);
            packet.PushUInt16(m_remainingTime);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte resu = 0;
            if(!packet.PopByte(ref resu)) return false;
            m_result = (Result)resu;
            if (!packet.PopByte(ref m_rewardNum)) return false;
            if (!packet.PopUInt16(ref m_remainingTime)) return false;
            return true;
        }
    }

    //分享游戏礼包
    public class NoticeGiftResult : BaseProtocol
    {
        /// <summary>
        /// Values are given explicitly, so reordering the members does not change what travels on
        /// the wire.
        /// </summary>
        public enum Result
        {
            Success = 0,   //获取礼包成功
            NoExist = 1,     // 当前账号不存在上线玩家
            Used=2,          // 当前账号已经使用过礼包           
        }
        public Result m_result;
        public uint m_goldCoin;
        public NoticeGiftResult() : base((byte)MsgTypeDefine.SC_NoticeGift)
        { 
        }
        /// <summary>
        /// Payload is result byte plus a 4-byte gold amount: 5 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            packet.PushUInt32(m_goldCoin);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte resu = 0;
            if (!packet.PopByte(ref resu)) return false;
            m_result = (Result)resu;
            if (!packet.PopUInt32(ref m_goldCoin)) return false;            
            return true;
        }
    }

    //网络内购金币验证
    public class PurchaseVerificationResult : BaseProtocol
    {
        public enum Result
        {
            Success = 0,            //内购成功
            Failure,                //内购失败          
        }

        public Guid net_guid;       
        public Result m_result;
        public uint m_goldCoin;
        public PurchaseVerificationResult() : base((byte)MsgTypeDefine.SC_PurchaseVerificationResult)
        {
 
        }
        /// <summary>
        /// The GUID comes first, ahead of the result, unlike most result messages: 16 + 1 + 4 = 21
        /// bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket(); 
            packet.PushByteArray(net_guid.ToByteArray(),16);
            packet.PushByte((byte)m_result);
            packet.PushUInt32(m_goldCoin);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list); 
            byte[] guid =new byte[16];
            if (!packet.PopByteArray(ref guid, 16)) return false;
            // The GUID is rebuilt from exactly the 16 bytes Pack wrote with ToByteArray.
            net_guid = new Guid(guid);
            byte Res = 0;
            if (!packet.PopByte(ref Res)) return false;
            m_result = (Result)Res;
            if(!packet.PopUInt32(ref m_goldCoin)) return false;
            return true;
        }
    }

    //领取每日登录奖励
    public class NoticeLoginRewardResult : BaseProtocol
    {
        /// <summary>
        /// The success value is named GoldCoin and is 0; Fail is 1.
        /// </summary>
        public enum Result
        {
            GoldCoin = 0,       //领取奖励成功
            Fail,       //领取奖励失败                 
        }
        public Result m_result;
        public uint m_num;                          //实际领到的数值.
        public ushort m_VipAward;                   //尊贵Vip额外奖励
        public NoticeLoginRewardResult()
            : base((byte)MsgTypeDefine.SC_NoticeLoginReward)
        {
        }
        /// <summary>
        /// Payload is result byte, 4-byte amount, then 2-byte VIP bonus: 7 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            packet.PushUInt32(m_num);
            packet.PushUInt16(m_VipAward);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte resu = 0;
            if (!packet.PopByte(ref resu)) return false;
            m_result = (Result)resu;
            if (!packet.PopUInt32(ref m_num)) return false;
            if (!packet.PopUInt16(ref m_VipAward)) return false;
            return true;
        }
    }

    //鱼场配置类

    public class SynFishCfg : BaseProtocol
    {
        public byte m_HideNewIapFlag;    //是否展示pop商店   1:关闭   0:默认开启
        /// <summary>
        /// Holds the count last written or read. It is rewritten from scoreList.Count in every Pack
        /// call.
        /// </summary>
        private byte m_size;
        private byte m_roomSize;
        /// <summary>
        /// Each Score travels as 5 bytes: fish type byte, then min and max as UInt16 each.
        /// </summary>
        public List<Score> scoreList = new List<Score>();
        public List<ushort> m_roomLimitList = new List<ushort>();
        /// <summary>
        /// A plain holder for one fish type's min and max. It is built only in UnPack and read only
        /// in Pack.
        /// </summary>
        public class Score
        {
            public FishType m_fishType;
            public ushort min;
            public ushort max;
        }
        public SynFishCfg()
            : base((byte)MsgTypeDefine.SC_SynFishCfg)
        {
        }
        /// <summary>
        /// Layout is fish count byte, 5 bytes per fish, room count byte, 2 bytes per room limit,
        /// then the flag byte. With 2 fish and 3 rooms, that is 1 + 10 + 1 + 6 + 1 = 19 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            // The count is cast to a byte, and the loop below runs off that same byte, so the
            // count written always matches the entries written. With 300 entries the byte becomes
            // 300 - 256 = 44, and only the first 44 are sent.
            m_size = (byte)this.scoreList.Count;
            packet.PushByte(m_size);//鱼数量
            for (int i = 0; i < m_size; i++)
            {
                packet.PushByte((byte)scoreList[i].m_fishType);
                packet.PushUInt16(scoreList[i].min);
                packet.PushUInt16(scoreList[i].max);
            }

            // The same byte narrowing applies to the room limit list.
            m_roomSize = (byte)this.m_roomLimitList.Count;
            packet.PushByte(m_roomSize);
            for (int i = 0; i < m_roomSize; i++)
            {
                packet.PushUInt16(m_roomLimitList[i]);
            }

            // The flag goes last on the wire even though its field is declared first.
            packet.PushByte(m_HideNewIapFlag);
            base.MakePacket(packet);            
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            if (!packet.PopByte(ref m_size)) return false;
            // Both lists are cleared before filling, so decoding into a reused instance replaces
            // earlier contents rather than adding to them.
            scoreList.Clear();
            for (int i = 0; i < m_size; i++)
            {
                Score onescore = new Score();
                byte ftype = 0;
                if (!packet.PopByte(ref ftype)) return false;
                onescore.m_fishType = (FishType)ftype;
                if (!packet.PopUInt16(ref onescore.min)) return false;
                if (!packet.PopUInt16(ref onescore.max)) return false;
                scoreList.Add(onescore);
            }            

            if (!packet.PopByte(ref m_roomSize)) return false;
            m_roomLimitList.Clear();
            for (int i = 0; i < m_roomSize; i++)
            {
                ushort limit = 0;
                if (!packet.PopUInt16(ref limit)) return false;
                m_roomLimitList.Add(limit);
            }

            // A message that ends right after the room limits fails here, because the flag byte is
            // required.
            if (!packet.PopByte(ref m_HideNewIapFlag)) return false;
            return true;
        }
    }

    //进入房间成功
    public class EnterRoomSuccess : BaseProtocol
    {
        /// <summary>
        /// The room index is the first byte of the payload.
        /// </summary>
        public byte m_roomIndex;                                                //进入的房间号
        /// <summary>
        /// Recomputed from m_MemberList.Count in Pack. In UnPack it is taken from the wire and
        /// drives the member loop.
        /// </summary>
        private byte m_iCount;                                                  //当前房间的人数
        /// <summary>
        /// Pack sends 32 unless the field has been changed; UnPack overwrites it with the received
        /// value.
        /// </summary>
        public ushort m_PumpValue=32;                                           //pump值；
        public List<NetRoomMemberInfo> m_MemberList = new List<NetRoomMemberInfo>();
       
        public EnterRoomSuccess() : base((byte)MsgTypeDefine.SC_EnterRoomSuccess)
        {
        }
        /// <summary>
        /// A 4-byte header (room index, member count, pump UInt16) is followed by 45 bytes per
        /// member: GUID 16, index 1, belong type 1, name 17, gold 8, cannon 1, VIP 1. Three members
        /// give 4 + 135 = 139 bytes. The member layout must match NoticeUserEnterRoom.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte(m_roomIndex);
            // The count is narrowed to a byte and the loop uses it, so more than 255 members wraps
            // the count and sends only that many.
            m_iCount = (byte)m_MemberList.Count;
            packet.PushByte(m_iCount);
            packet.PushUInt16(m_PumpValue);
            for (int i = 0; i < m_iCount; i++)
            {
                packet.PushByteArray(m_MemberList[i].net_guid.ToByteArray(), 16);
                packet.PushByte(m_MemberList[i].m_Index);
                packet.PushByte((byte)m_MemberList[i].m_BelongType);
                byte[] name = new byte[17];
                NetFunction.Convert2Bytes(m_MemberList[i].m_name, ref name);
                packet.PushByteArray(name, name.Length);

                packet.PushUInt64(m_MemberList[i].m_iGoldCoin);
                // The cannon index is narrowed to a byte for the wire; UnPack converts it back to
                // the wrapper type.
                packet.PushByte((byte)m_MemberList[i].m_iCannonIndex);
                packet.PushByte(m_MemberList[i].m_VipLv);
            }
            base.MakePacket(packet);            
            return packet;
        }
        /// <summary>
        /// Decoded members are appended to m_MemberList, which this method does not clear, so any
        /// members already in the list stay ahead of the decoded ones.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            if (!packet.PopByte(ref m_roomIndex)) return false;
            if (!packet.PopByte(ref m_iCount)) return false;
            if (!packet.PopUInt16(ref m_PumpValue)) return false;
            for (int i = 0; i < m_iCount; i++)
            {
                NetRoomMemberInfo info = new NetRoomMemberInfo();
                byte[] net_guid = new byte[16];
                if (!packet.PopByteArray(ref net_guid, 16)) return false;
                info.net_guid = new Guid(net_guid);

                if (!packet.PopByte(ref info.m_Index)) return false;
                // Starts at BelongType.None but is always overwritten by the Pop; if the Pop
                // fails, the method returns before the value is used.
                byte type = (byte)BelongType.None;
                if (!packet.PopByte(ref type)) return false;
                info.m_BelongType = (BelongType)type;

                byte[] name = new byte[17];
                if (!packet.PopByteArray(ref name, name.Length)) return false;
                NetFunction.Convert2String(name, ref info.m_name);

                ulong iGoldCoin = 0;
                if (!packet.PopUInt64(ref iGoldCoin)) return false;
                info.m_iGoldCoin = (CodeStage.AntiCheat.ObscuredTypes.ObscuredULong)iGoldCoin;
                byte cannonIndex = 0;
                if (!packet.PopByte(ref cannonIndex)) return false;
                info.m_iCannonIndex = (CodeStage.AntiCheat.ObscuredTypes.ObscuredByte)cannonIndex;
                if (!packet.PopByte(ref info.m_VipLv)) return false;
                m_MemberList.Add(info);
            }           
            return true;
        }
    }

    //进入房间失败
    public class EnterRoomFail : BaseProtocol
    {      
        public EnterRoomFail() : base((byte)MsgTypeDefine.SC_EnterRoomFail)
        {
        }
        /// <summary>
        /// Empty payload: the message type alone signals the failure.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();            
            base.MakePacket(packet);
            return packet;
        }
        /// <summary>
        /// Reads nothing and does not look at the bytes.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }
    
    //离开房间返回
    public class LeaveRoomResult : BaseProtocol
    {
        /// <summary>
        /// kSuccess is 0 and kFailure is 1.
        /// </summary>
        public enum Result
        {
            kSuccess = 0,           //离开成功
            kFailure,
        }
        public Result m_result;
        public LeaveRoomResult() : base((byte)MsgTypeDefine.SC_LeaveRoomResult)
        {
        }
        /// <summary>
        /// Payload is a single result byte.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte leRes = 0;
            if (!packet.PopByte(ref leRes)) return false;
            m_result = (Result)leRes;
            return true;
        }
    }
    
    //通知玩家房间玩家进入
    public class NoticeUserEnterRoom : BaseProtocol
    {
        /// <summary>
        /// Must be set before Pack, since Pack reads its fields directly. UnPack replaces it with a
        /// new instance.
        /// </summary>
        public NetRoomMemberInfo member;        
        public NoticeUserEnterRoom() : base((byte)MsgTypeDefine.SC_NoticeUserEnterRoom)
        {
        }
        /// <summary>
        /// Writes the same 45-byte member layout as each entry of EnterRoomSuccess; the two must
        /// change together.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(member.net_guid.ToByteArray(), 16);
            packet.PushByte(member.m_Index);
            packet.PushByte((byte)member.m_BelongType);

            byte[] name = new byte[17];
            NetFunction.Convert2Bytes(member.m_name, ref name);
            packet.PushByteArray(name, name.Length);
            packet.PushUInt64(member.m_iGoldCoin);
            packet.PushByte((byte)member.m_iCannonIndex);
            packet.PushByte(member.m_VipLv);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            // A fresh member is created before any read. If a Pop fails partway, member still
            // refers to this new, partly filled object.
            member = new NetRoomMemberInfo();
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] net_guid = new byte[16];
            if (!packet.PopByteArray(ref net_guid, 16)) return false;
            member.net_guid = new Guid(net_guid);

            if (!packet.PopByte(ref member.m_Index)) return false;
            byte type = (byte)BelongType.None;
            if (!packet.PopByte(ref type)) return false;
            member.m_BelongType = (BelongType)type;

            byte[] name = new byte[17];
            if (!packet.PopByteArray(ref name, name.Length)) return false;
            NetFunction.Convert2String(name, ref member.m_name);

            // Gold and cannon index pass through plain locals, because their fields use wrapper
            // types that cannot be passed by ref.
            ulong iGoldCoins = 0;
            if(!packet.PopUInt64(ref iGoldCoins))return false;
            member.m_iGoldCoin = (CodeStage.AntiCheat.ObscuredTypes.ObscuredULong)iGoldCoins;
            byte cannonIndex=0;
            if(!packet.PopByte(ref cannonIndex))return false;
            member.m_iCannonIndex = (CodeStage.AntiCheat.ObscuredTypes.ObscuredByte)cannonIndex;
            if (!packet.PopByte(ref member.m_VipLv)) return false;
            return true;
        }
    }

    //通知玩家房间其他玩家离开
    public class NoticeUserLeaveRoom : BaseProtocol
    {
        /// <summary>
        /// The payload is only the departing player's 16-byte GUID.
        /// </summary>
        public Guid net_guid;        
        public NoticeUserLeaveRoom() : base((byte)MsgTypeDefine.SC_NoticeUserLeaveRoom)
        {
        }
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(net_guid.ToByteArray(), 16);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] guid = new byte[16];
            if (!packet.PopByteArray(ref guid, 16)) return false;
            net_guid = new Guid(guid);
            return true;
        }
    }

    //通知更换炮台
    public class NoticeUserChgCannon : BaseProtocol
    {
        public Guid net_guid;
        public byte m_iCannonIndex;
        public NoticeUserChgCannon() : base((byte)MsgTypeDefine.SC_NoticeUserChgCannon)
        {
        }
        /// <summary>
        /// Payload is the 16-byte GUID plus the cannon index byte: 17 bytes. NoticeUserFire has the
        /// same layout under a different type code.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(net_guid.ToByteArray(), 16);
            packet.PushByte(m_iCannonIndex);
            base.MakePacket(packet);           
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] guild = new byte[16];
            if (!packet.PopByteArray(ref guild, 16)) return false;
            net_guid = new Guid(guild);
            if (!packet.PopByte(ref m_iCannonIndex)) return false;
            return true;
        }
    }

    //玩家请求开火返回
    public class RequestFireResult : BaseProtocol
    {
        public enum Result
        {
            kSuccess= 0,           //开炮成功
            kFail,
        }
      
        public Result m_result;
        /// <summary>
        /// Starts at 0, so a Pack without an assignment sends a zero balance.
        /// </summary>
        public ulong m_iHaveGoldCoin=0;                 //开炮成功后返回玩家现有金币数量
        public RequestFireResult() : base((byte)MsgTypeDefine.SC_RequestFireResult)
        {
        }
        /// <summary>
        /// Payload is result byte plus an 8-byte balance: 9 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_result);
            packet.PushUInt64(m_iHaveGoldCoin);            
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);           
            byte fireRes = 0;
            if (!packet.PopByte(ref fireRes)) return false;
            m_result = (Result)fireRes;
            if(!packet.PopUInt64(ref m_iHaveGoldCoin)) return false;
           
            return true;
        }
    }

    //通知其他玩家玩家开火
    public class NoticeUserFire : BaseProtocol
    {
        public Guid net_guid;
        public byte m_iCannonIndex;
        public NoticeUserFire() : base((byte)MsgTypeDefine.SC_NoticeUserFire)
        {
        }
        /// <summary>
        /// Same 17-byte layout as NoticeUserChgCannon. The two are told apart only by the message
        /// type code.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(net_guid.ToByteArray(), 16);
            packet.PushByte(m_iCannonIndex);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] guild = new byte[16];
            if (!packet.PopByteArray(ref guild, 16)) return false;
            net_guid = new Guid(guild);
            if (!packet.PopByte(ref m_iCannonIndex)) return false;
            return true;
        }
    }

    //玩家请求击中鱼通知
    public class NoticeUserHitFish : BaseProtocol
    {
        public Guid net_guid;
        public FishType m_type;
        public uint m_iScore;
        public NoticeUserHitFish() : base((byte)MsgTypeDefine.SC_NoticeUserHitFish)
        {
        }
        /// <summary>
        /// Payload is GUID 16, fish type 1, score 4: 21 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByteArray(net_guid.ToByteArray(), 16);
            packet.PushByte((byte)m_type);
            packet.PushUInt32(m_iScore);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] guid = new byte[16];
            if (!packet.PopByteArray(ref guid, 16)) return false;
            net_guid = new Guid(guid);
            byte fish = 0;
            if (!packet.PopByte(ref fish)) return false;
            m_type = (FishType)fish;
            if (!packet.PopUInt32(ref m_iScore)) return false;
            return true;
        }
    }

    //玩家击杀Boss通知
    public class NoticeBossDie : BaseProtocol
    {
        public string m_userName;
        public FishType m_fishType;
        public byte m_roomType;
        public ushort m_score;
        public NoticeBossDie()
            : base((byte)MsgTypeDefine.SC_NoticeBossDie)
        {
        }
        /// <summary>
        /// The user name uses a 16-byte buffer here, not the 17 bytes used for player names
        /// elsewhere, so its width cannot be shared with those messages. Payload is 16 + 1 + 1 + 2
        /// = 20 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();

            byte[] name = new byte[16];
            NetFunction.Convert2Bytes(m_userName, ref name);
            packet.PushByteArray(name, 16);
            packet.PushByte((byte)m_fishType);
            packet.PushByte(m_roomType);
            packet.PushUInt16(m_score);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte[] name = new byte[16];
            // Must pop 16 to match the width Pack wrote for this message.
            if (!packet.PopByteArray(ref name, 16)) return false;
            NetFunction.Convert2String(name,ref m_userName);

            byte ftype = 0;
            if (!packet.PopByte(ref ftype)) return false;
            m_fishType = (FishType)ftype;
            if (!packet.PopByte(ref m_roomType)) return false;
            if (!packet.PopUInt16(ref m_score)) return false;
            return true;
        }
    }

    //公告协议
    public class NoticeAnnouncement : BaseProtocol
    {
        /// <summary>
        /// No values are given, so members number 0 (kNull) through 12 (kNickNameSuccess) in
        /// declaration order. Inserting a member anywhere but the end changes the codes of every
        /// member after it.
        /// </summary>
        public enum EventType//定义事件类型
        {
            kNull,
            kForceQuite,
            kDisConnected,   //网络不稳断开
            kScreenScroll,   //滚动信息
            kForceLeaveRoom,//被挤离开房间
            kCanShip,   //穿透服务器白名单
            kNoShip,   //穿透服务器白名单
            kOnChgGoldlockSuccess,   //改变保险柜密码成功
            kOnChgGoldlockFail,  //改变保险柜密码失败
            kOnChgHeadIconSuccess, //改变头像成功
            kOnChgHeadIconFail,  //改变头像失败
            kNickNameError,
            kNickNameSuccess
        }

        public string m_content;       
        public EventType m_eventType;
        /// <summary>
        /// Holds the content length last read from the wire; Pack does not use it.
        /// </summary>
        private ushort m_size;
        public NoticeAnnouncement()
            : base((byte)MsgTypeDefine.SC_NoticeAnnouncement)
        {
        }
        /// <summary>
        /// The only length-prefixed text in this message. Content that encodes to 10 bytes gives 2
        /// + 10 + 1 = 13 bytes of payload. The encoded length has to fit in a UInt16 for the prefix
        /// to match the bytes that follow.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            // Sizes the buffer from NetFunction.GetStringBytesLength so the whole encoded content
            // fits, rather than using a fixed width.
            byte[] byte_arr = new byte[NetFunction.GetStringBytesLength(m_content)];
            NetFunction.Convert2Bytes(m_content, ref byte_arr);

            packet.PushUInt16((ushort)byte_arr.Length);

            packet.PushByteArray(byte_arr, byte_arr.Length);

            packet.PushByte((byte)m_eventType);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            // The two-byte prefix says exactly how many content bytes to pop before the event type
            // byte.
            if (!packet.PopUInt16(ref m_size)) return false;
            // A prefix of zero gives an empty buffer, and the content decodes from zero bytes.
            byte[] dst = new byte[m_size];
            if (!packet.PopByteArray(ref dst, m_size)) return false;
            
            NetFunction.Convert2String(dst, ref m_content);
            byte evType = 0;
            if (!packet.PopByte(ref evType)) return false;
            m_eventType = (EventType)evType;
            return true;
        }
    }

    //请求刷化费鱼 返回
    public class RefeshHuafeiFishResult : BaseProtocol
    {
        /// <summary>
        /// kNoDie is 0 and kCanDie is 1, both explicit.
        /// </summary>
        public enum DieType
        {
            kNoDie = 0,             //以后不会刷专属鱼
            kCanDie = 1,
        }
        public RefeshHuafeiFishResult()
            : base((byte)MsgTypeDefine.SC_RefeshHuafeiFishResult)
        {
        }

        public DieType m_dieType;
        public byte m_Probability;

        /// <summary>
        /// Payload is the die type byte followed by the probability byte: 2 bytes.
        /// RefeshSpecialFishResult uses the same layout under its own type code.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)this.m_dieType);
            packet.PushByte(m_Probability);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte die = 0;
            if (!packet.PopByte(ref die)) return false;
            m_dieType = (DieType)die;
            if (!packet.PopByte(ref m_Probability)) return false;
            return true;
        }
    }

    //请求刷新专属鱼 返回
    public class RefeshSpecialFishResult : BaseProtocol
    {
        /// <summary>
        /// Same values as RefeshHuafeiFishResult.DieType, but it is a separate type, so values of
        /// one cannot be assigned to the other without a cast.
        /// </summary>
        public enum DieType
        {
            kNoDie = 0,             //以后不会刷专属鱼
            kCanDie = 1,
        }
        public RefeshSpecialFishResult()
            : base((byte)MsgTypeDefine.SC_RefeshSpecialFishResult)
        {
        }

        public DieType m_dieType;
        public byte m_Probability;
        /// <summary>
        /// Same 2-byte layout as RefeshHuafeiFishResult.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)this.m_dieType);
            packet.PushByte(m_Probability);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte die = 0;
            if (!packet.PopByte(ref die)) return false;
            m_dieType = (DieType)die;
            if (!packet.PopByte(ref m_Probability)) return false;
            return true;
        }
    }

    //兑换话费卡
    public class ExchangeHuafeiResult : BaseProtocol
    {
        /// <summary>
        /// Here failure is 0 and success is 1, the reverse of most result enums in these messages.
        /// </summary>
        public enum Type
        {
            fail = 0,             //兑换超出最大次数
            success = 1,//兑换成功
        }
        public ExchangeHuafeiResult()
            : base((byte)MsgTypeDefine.SC_ExchangeHuafeiResult)
        {
        }

        public Type m_Type;
        public ushort m_num = 0; //如果成功 返回兑换的数量 失败返回0
        /// <summary>
        /// Payload is type byte plus a 2-byte count: 3 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_Type);
            packet.PushUInt16(m_num);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte Res = 0;
            if (!packet.PopByte(ref Res)) return false;
            m_Type = (Type)Res;
            if (!packet.PopUInt16(ref m_num)) return false;
            return true;
        }
    }

    //游戏排行榜

    public class SynLeadboard : BaseProtocol
    {
        /// <summary>
        /// Iap is 0 and Gold is 1.
        /// </summary>
        public enum LeadBoardType
        {
            Iap = 0,            //充值榜
            Gold = 1,       // 猎金榜
        }
        public LeadBoardType m_LeadBoardType;
        public List<LeadBoardData> leadBoard= new List<LeadBoardData>();

        public SynLeadboard() : base((byte)MsgTypeDefine.SC_SynLeadboard)
        {
 
        }
        /// <summary>
        /// Layout is board type byte, entry count byte, then 33 bytes per entry: account ID 8, name
        /// 17, value 8. Five entries give 2 + 165 = 167 bytes. The loop runs over the full list, so
        /// the list must have at most 255 entries for the count byte to match.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_LeadBoardType);
            packet.PushByte((byte)leadBoard.Count);
            for (int i = 0; i < leadBoard.Count; i++)
            {
                packet.PushUInt64(leadBoard[i].m_accountID);
                byte[] name = new byte[17];
                NetFunction.Convert2Bytes(leadBoard[i].m_NickName, ref name);
                packet.PushByteArray(name, name.Length);
                packet.PushUInt64(leadBoard[i].m_value);                    
            }
            base.MakePacket(packet);
            return packet;
        }
        /// <summary>
        /// Entries are appended to leadBoard without clearing it first, so any entries already in
        /// the list stay ahead of the decoded ones.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte lt = 0;
            if(!packet.PopByte(ref lt))return false;
            m_LeadBoardType = (LeadBoardType)lt;
            byte lbCount = 0;
            if(!packet.PopByte(ref lbCount))return false;
            for (int i = 0; i < lbCount; i++)
            {
                LeadBoardData ld = new LeadBoardData();
                if (!packet.PopUInt64(ref ld.m_accountID)) return false;
                byte[] dst = new byte[17];
                if (!packet.PopByteArray(ref dst, dst.Length)) return false;
                NetFunction.Convert2String(dst, ref ld.m_NickName);

                if (!packet.PopUInt64(ref ld.m_value)) return false;
                this.leadBoard.Add(ld);
            }
            return true;
        }
    }

    //游戏邮件
    public class SynEmail : BaseProtocol
    {
        /// <summary>
        /// Keyed by EmailID. Pack does not write the key separately; it sends each value's EmailID
        /// and UnPack keys by that.
        /// </summary>
        public Dictionary<ulong,PersonalEmailInfo> emailDic=new Dictionary<ulong,PersonalEmailInfo>();

        public SynEmail() : base((byte)MsgTypeDefine.SC_SynEmail)
        { 
        }
        /// <summary>
        /// Per email: EmailID 8, start ticks 8, end ticks 8, content length 2, the content bytes,
        /// value 4, account ID 8, state 1, system email ID 8, which is 47 bytes plus the content.
        /// Emails are sent in dictionary enumeration order, which is harmless because the reader
        /// keys them by EmailID.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();

            // The count is narrowed to a byte, but the foreach writes every entry, so the
            // dictionary must hold at most 255 emails for the count to match.
            packet.PushByte((byte)emailDic.Count);
            foreach (ulong key in emailDic.Keys)
            {
                packet.PushUInt64(emailDic[key].EmailID);
                // DateTime ticks are non-negative, so the cast to ulong keeps the value. UnPack
                // casts back to long to rebuild the DateTime.
                packet.PushUInt64((ulong)emailDic[key].startTime.Ticks);
                packet.PushUInt64((ulong)emailDic[key].endTime.Ticks);

                // The content is length-prefixed with a UInt16 rather than given a fixed width, so
                // its encoded length must fit in 65535 bytes.
                ushort num = (ushort) NetFunction.GetStringBytesLength(this.emailDic[key].content);
                packet.PushUInt16(num);
                byte[] dst = new byte[num];
                NetFunction.Convert2Bytes(this.emailDic[key].content, ref dst);
                packet.PushByteArray(dst, dst.Length);

                packet.PushUInt32(emailDic[key].value);
                packet.PushUInt64(emailDic[key].AccountID);

                packet.PushByte((byte)emailDic[key].mailState);
                packet.PushUInt64(emailDic[key].SysEmailID);
            }         
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte count = 0;
            if (!packet.PopByte(ref count)) return false;
            for (int i = 0; i < count; i++)
            {
                PersonalEmailInfo info = new PersonalEmailInfo();
                if (!packet.PopUInt64(ref info.EmailID)) return false;
                ulong startTime=0;
                if (!packet.PopUInt64(ref startTime)) return false;
                // new DateTime(long) restores the tick count but not the DateTime's Kind, which
                // comes back as Unspecified.
                info.startTime =new DateTime((long) startTime);

                ulong endTime = 0;
                if (!packet.PopUInt64(ref endTime)) return false;
                info.endTime = new DateTime((long)endTime);

                ushort num = 0;
                if (!packet.PopUInt16(ref num)) return false;
                byte[] dst = new byte[num];
                if (!packet.PopByteArray(ref dst,num)) return false;
                NetFunction.Convert2String(dst, ref info.content);


                if (!packet.PopUInt32(ref info.value)) return false;
                if (!packet.PopUInt64(ref info.AccountID)) return false;

                // Starts at EmailState.Read but is always replaced by the popped byte before use.
                byte istate = (byte)EmailState.Read;
                if (!packet.PopByte(ref istate)) return false;
                info.mailState = (EmailState) istate;
                if (!packet.PopUInt64(ref info.SysEmailID)) return false;
                 

                // Dictionary.Add throws ArgumentException if the EmailID is already present,
                // whether it repeats within this message or was left in emailDic by an earlier
                // call.
                emailDic.Add(info.EmailID, info);
            }
            
            return true;
        }
    }


    public class OpenEmailResult : BaseProtocol
    {
        /// <summary>
        /// Read is 0 and GetAttachments is 1.
        /// </summary>
        public enum Type
        {
            Read = 0,
            GetAttachments,   //领取附件
        }
        public ulong m_EmailID;
        public Type m_Result;
        public uint value;
        public OpenEmailResult() : base((byte)MsgTypeDefine.SC_OpenEmailResult)
        { 
            
        }

        /// <summary>
        /// Payload is EmailID 8, result byte 1, value 4: 13 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushUInt64(m_EmailID);
            packet.PushByte((byte)this.m_Result);
            packet.PushUInt32(value);
            base.MakePacket(packet);
            return packet;
        }

        public override bool UnPack(byte[] byte_list)
        {           
            UnPackPacket packet = new UnPackPacket(byte_list);
            if (!packet.PopUInt64(ref m_EmailID)) return false;
            byte Res = 0;
            if (!packet.PopByte(ref Res)) return false;
            m_Result = (Type)Res;
            if (!packet.PopUInt32(ref value)) return false;
            return true;
        }
    }

    //在线检查结果
    public class OnlineResult : BaseProtocol
    {
        /// <summary>
        /// Online is 0 and NotOnline is 1.
        /// </summary>
        public enum Type
        {
            Online = 0,   //在线
            NotOnline,   //不在线
        }
        public Type m_Type;
        public OnlineResult()
            : base((byte)MsgTypeDefine.SC_NoticeOnlineResult)
        { 
        }
        /// <summary>
        /// Payload is a single type byte.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)this.m_Type);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte resu = 0;
            if (!packet.PopByte(ref resu)) return false;
            m_Type = (Type)resu;
            return true;
        }
    }

    //同步节日鱼种类
    public class SynJieRiFish : BaseProtocol
    {
        /// <summary>
        /// Pack sends Fish08 unless the field is changed. UnPack replaces it with whatever byte
        /// arrives, cast to FishType.
        /// </summary>
        public FishType m_fishType = FishType.Fish08;
        public SynJieRiFish()
            : base((byte)MsgTypeDefine.SC_NoticeSynJieRiFish)
        { 
        }
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_fishType);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte fish = 0;
            if (!packet.PopByte(ref fish)) return false;
            m_fishType = (FishType)fish;
            return true;
        }
    }

    //用户升级Vip返回
    public class NoticePlayerVipUpgradeResult : BaseProtocol
    {
        /// <summary>
        /// Success is 0, ActiveForward 1 and Failure 2, in declaration order.
        /// </summary>
        public enum Type
        {
            Success = 0,        //升级成功
            ActiveForward,        //升级时重复升级，效果为激活后续VIP操作
            Failure,            //升级失败
        }
        public Type m_Type;
        public byte m_VipLv;                        //Notice Client Current VIP lv (0-9) if Fail currentVIPLv is privous VIP.
        public ulong m_EffectiveTime;               //处于激活状态Vip有效时间 但Vip升级第一次激活时为VIP无时间限制 

        public NoticePlayerVipUpgradeResult()
            : base((byte)MsgTypeDefine.SC_NoticePlayerVipUpgradeResult)
        { 
        }
        /// <summary>
        /// Payload is type byte, VIP level byte, then the 8-byte effective time: 10 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte((byte)m_Type);
            packet.PushByte(m_VipLv);
            packet.PushUInt64(m_EffectiveTime);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            byte resu = 0;
            if (!packet.PopByte(ref resu)) return false;
            m_Type = (Type)resu;
            if (!packet.PopByte(ref m_VipLv)) return false;
            if (!packet.PopUInt64(ref m_EffectiveTime)) return false;
            return true;
        }
    }

    //同步Vip优惠
    public class SynPlayerVipData : BaseProtocol
    {
        public byte m_VipLv;                        //Notice Client Current VIP lv (0-9) if Fail currentVIPLv is privous VIP.
        public ulong m_EffectiveTime;               //处于激活状态Vip有效时间 但Vip升级第一次激活时为VIP无时间限制         
        
        public SynPlayerVipData()
            : base((byte)MsgTypeDefine.SC_SynPlayerVipData)
        { 
        }
        /// <summary>
        /// Same as NoticePlayerVipUpgradeResult without the leading type byte: 9 bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte(m_VipLv);
            packet.PushUInt64(m_EffectiveTime);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            if (!packet.PopByte(ref m_VipLv)) return false;
            if (!packet.PopUInt64(ref m_EffectiveTime)) return false;
            return true;
        }
    }

    //是否可以购买礼包
    public class NoticeCanBuyGift : BaseProtocol
    {
        /// <summary>
        /// success is 0 and fail is 1.
        /// </summary>
        public enum State
        {
            success = 0,
            fail,

        }
        public byte m_index;
        public State m_state;
        public NoticeCanBuyGift() : base((byte)MsgTypeDefine.SC_NoticeCanBuyGift)
        { 
        }
        /// <summary>
        /// The index byte precedes the state byte: 2 bytes in all.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket packet = new PackPacket();
            packet.PushByte(m_index);
            packet.PushByte((byte)m_state);
            base.MakePacket(packet);
            return packet;
        }
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket packet = new UnPackPacket(byte_list);
            if (!packet.PopByte(ref m_index)) return false;
            byte state=0;
            if (!packet.PopByte(ref state)) return false;
            m_state = (State)state;
            return true;
        }
    }
}
