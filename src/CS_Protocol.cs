/*
 * Defines each client-to-server message as a nested BaseProtocol subclass whose constructor fixes
 * the command code. Pack pushes the body fields in a fixed order through PackPacket, with strings
 * sent as fixed-width byte blocks sized mostly by ConstLength. It then calls MakePacket so the
 * 10-byte head is inserted in front of the finished body. UnPack reads the same fields in the same
 * order through UnPackPacket, starting at position zero, so the array it gets must begin at the
 * body rather than the head. It returns false at the first field that runs past the end. Messages
 * with no fields send a head alone and accept any input on unpack.
 */
using System;
using System.Security.Cryptography;

/// <summary>
/// The outer class has no fields; it only groups the message types.
/// </summary>
public class CS_Protocol
{
    /// <summary>
    /// 心跳
    /// </summary>
    public class HeartBeat : BaseProtocol
    {
        public HeartBeat()
            : base(Protocol_CS.CS_HeartBeat)
        { }
        /// <summary>
        /// No body is pushed, so WriteHead records a body length of 0 and the packet is exactly the
        /// 10 head bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// Returns true without touching byte_list, so an empty or even null array is accepted; the
        /// other head-only messages below behave the same way.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }
    /// <summary>
    /// 请求注册账号
    /// </summary>
    public class RequestRegisterAccount : BaseProtocol
    {
        public string m_account;
        public string m_password;
        public string m_channel;
        public string m_RegisterDeviceID;
        public RequestRegisterAccount()
            : base(Protocol_CS.CS_Register)
        { }
        /// <summary>
        /// Lays out a 144-byte body: account 16, password 16, channel 16, device 96. PushByteArray
        /// cuts or zero-pads each block to exactly its width, whatever array Convert2Bytes leaves
        /// behind, so the layout holds for any string length.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            byte[] temp_account = new byte[ConstLength.MAX_ACCOUNT];
            NetFunction.Convert2Bytes(m_account, ref temp_account);
            pk.PushByteArray(temp_account, ConstLength.MAX_ACCOUNT);
            byte[] temp_password = new byte[ConstLength.MAX_PASSWORD];
            NetFunction.Convert2Bytes(m_password, ref temp_password);
            pk.PushByteArray(temp_password, ConstLength.MAX_PASSWORD);
            byte[] temp_channel = new byte[ConstLength.MAX_CHANNEL];
            NetFunction.Convert2Bytes(m_channel, ref temp_channel);
            pk.PushByteArray(temp_channel, ConstLength.MAX_CHANNEL);
            byte[] temp_device = new byte[ConstLength.MAX_DEVICEID];
            NetFunction.Convert2Bytes(m_RegisterDeviceID, ref temp_device);
            pk.PushByteArray(temp_device, ConstLength.MAX_DEVICEID);
            // Must come after every field is pushed, because WriteHead measures the body already
            // in pk; calling it earlier would record a body length that leaves out the later
            // fields.
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// Reads the four blocks in Pack's order and widths. A body shorter than 144 bytes fails at
        /// the first block that does not fit, and the fields decoded before that point keep their
        /// new values.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte[] temp_account = new byte[ConstLength.MAX_ACCOUNT];
            if (!unpack.PopByteArray(ref temp_account, ConstLength.MAX_ACCOUNT))
                return false;
            NetFunction.Convert2String(temp_account, ref m_account);
            byte[] temp_password = new byte[ConstLength.MAX_PASSWORD];
            if (!unpack.PopByteArray(ref temp_password, ConstLength.MAX_PASSWORD))
                return false;
            NetFunction.Convert2String(temp_password, ref m_password);
            byte[] temp_channel = new byte[ConstLength.MAX_CHANNEL];
            if (!unpack.PopByteArray(ref temp_channel, ConstLength.MAX_CHANNEL))
                return false;
            NetFunction.Convert2String(temp_channel, ref m_channel);
            byte[] temp_device = new byte[ConstLength.MAX_DEVICEID];
            if (!unpack.PopByteArray(ref temp_device, ConstLength.MAX_DEVICEID))
                return false;
            NetFunction.Convert2String(temp_device, ref m_RegisterDeviceID);
            return true;
        }
    }
    /// <summary>
    /// 请求快速登录
    /// </summary>
    public class RequestQuickLogin : BaseProtocol
    {
        public string m_deviceId;
        public string m_deviceName;
        public string m_channel;
        public UInt16 m_version;
        public string m_account;
        public UInt32 m_key;
        public RequestQuickLogin()
            : base(Protocol_CS.CS_QuickLogin)
        { }
        /// <summary>
        /// Body is 230 bytes: device 96, device name 16, channel 16, version 2, account 96, key 4.
        /// Both numbers are little-endian, so version 3 goes out as 03 00.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            byte[] temp_device = new byte[ConstLength.MAX_DEVICEID];
            NetFunction.Convert2Bytes(m_deviceId, ref temp_device);
            pk.PushByteArray(temp_device, ConstLength.MAX_DEVICEID);
            byte[] temp_name = new byte[ConstLength.MAX_NAMESIZE];
            NetFunction.Convert2Bytes(m_deviceName, ref temp_name);
            pk.PushByteArray(temp_name, ConstLength.MAX_NAMESIZE);
            byte[] temp_channel = new byte[ConstLength.MAX_CHANNEL];
            NetFunction.Convert2Bytes(m_channel, ref temp_channel);
            pk.PushByteArray(temp_channel, ConstLength.MAX_CHANNEL);
            pk.PushUInt16(m_version);
            // This account block uses the 96-byte third-party name width, not the 16-byte account
            // width used by registration and normal login.
            byte[] temp_account = new byte[ConstLength.MAX_THIRD_USER_NAME_SIZE];
            NetFunction.Convert2Bytes(m_account, ref temp_account);
            pk.PushByteArray(temp_account, ConstLength.MAX_THIRD_USER_NAME_SIZE);
            pk.PushUInt32(m_key);
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// Mirrors Pack field for field. Changing the order or a width on one side without the
        /// other shifts every later field, and a mismatch is only caught if the body ends up too
        /// short.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte[] temp_device = new byte[ConstLength.MAX_DEVICEID];
            if (!unpack.PopByteArray(ref temp_device, ConstLength.MAX_DEVICEID))
                return false;
            NetFunction.Convert2String(temp_device, ref m_deviceId);
            byte[] temp_name = new byte[ConstLength.MAX_NAMESIZE];
            if (!unpack.PopByteArray(ref temp_name, ConstLength.MAX_NAMESIZE))
                return false;
            NetFunction.Convert2String(temp_name, ref m_deviceName);
            byte[] temp_channel = new byte[ConstLength.MAX_CHANNEL];
            if (!unpack.PopByteArray(ref temp_channel, ConstLength.MAX_CHANNEL))
                return false;
            NetFunction.Convert2String(temp_channel, ref m_channel);
            if (!unpack.PopUInt16(ref m_version))
                return false;
            byte[] temp_account = new byte[ConstLength.MAX_THIRD_USER_NAME_SIZE];
            if (!unpack.PopByteArray(ref temp_account, ConstLength.MAX_THIRD_USER_NAME_SIZE))
                return false;
            NetFunction.Convert2String(temp_account, ref m_account);
            if (!unpack.PopUInt32(ref m_key))
                return false;
            return true;
        }
    }
    /// <summary>
    /// 请求登录
    /// </summary>
    public class RequestLogin : BaseProtocol
    {
        public UInt16 m_version;
        public UInt32 m_key;
        /// <summary>
        /// Created with the message so Pack and UnPack can reach its members; both dereference it
        /// directly, so setting it to null would make them throw.
        /// </summary>
        public NetAccountData m_account = new NetAccountData();
        public RequestLogin()
            : base(Protocol_CS.CS_Login)
        { }
        /// <summary>
        /// Body is 54 bytes: account, password and channel taken from m_account at 16 bytes each,
        /// then the 2-byte version and the 4-byte key.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            byte[] temp_account = new byte[ConstLength.MAX_ACCOUNT];
            NetFunction.Convert2Bytes(m_account.m_account, ref temp_account);
            pk.PushByteArray(temp_account, ConstLength.MAX_ACCOUNT);
            byte[] temp_password = new byte[ConstLength.MAX_PASSWORD];
            NetFunction.Convert2Bytes(m_account.m_password, ref temp_password);
            pk.PushByteArray(temp_password, ConstLength.MAX_PASSWORD);
            byte[] temp_channel = new byte[ConstLength.MAX_CHANNEL];
            NetFunction.Convert2Bytes(m_account.m_channel, ref temp_channel);
            pk.PushByteArray(temp_channel, ConstLength.MAX_CHANNEL);
            pk.PushUInt16(m_version);
            pk.PushUInt32(m_key);
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// Writes the three strings back into m_account's members, then reads version and key, in
        /// the same order Pack wrote them.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte[] temp_account = new byte[ConstLength.MAX_ACCOUNT];
            if (!unpack.PopByteArray(ref temp_account, ConstLength.MAX_ACCOUNT))
                return false;
            NetFunction.Convert2String(temp_account, ref m_account.m_account);
            byte[] temp_password = new byte[ConstLength.MAX_PASSWORD];
            if (!unpack.PopByteArray(ref temp_password, ConstLength.MAX_PASSWORD))
                return false;
            NetFunction.Convert2String(temp_password, ref m_account.m_password);
            byte[] temp_channel = new byte[ConstLength.MAX_CHANNEL];
            if (!unpack.PopByteArray(ref temp_channel, ConstLength.MAX_CHANNEL))
                return false;
            NetFunction.Convert2String(temp_channel, ref m_account.m_channel);
            if (!unpack.PopUInt16(ref m_version))
                return false;
            if (!unpack.PopUInt32(ref m_key))
                return false;
            return true;
        }
    }
    /// <summary>
    /// 请求登出
    /// </summary>
    public class RequestLogOut : BaseProtocol
    {
        public RequestLogOut()
            : base(Protocol_CS.CS_LogOut)
        { }
        /// <summary>
        /// Head-only message; the command code alone carries the request.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }
    /// <summary>
    /// 加钱
    /// </summary>
    public class AddMoney : BaseProtocol
    {
        public UInt32 m_iCount;
        public AddMoney()
            : base(Protocol_CS.CS_AddMoney)
        { }
        /// <summary>
        /// Body is the count as four little-endian bytes; for example, 1000 becomes E8 03 00 00.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushUInt32(m_iCount);
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// Needs at least 4 bytes; a shorter body returns false and leaves m_iCount unchanged.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopUInt32(ref m_iCount))
                return false;
            return true;
        }
    }
    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public class RequestReward : BaseProtocol
    {
        public RequestReward()
            : base(Protocol_CS.CS_REQUEST_REWARD)
        { }
        /// <summary>
        /// Head-only message, packed the same way as the heartbeat.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }
    /// <summary>
    /// 请求兑换礼包码
    /// </summary>
    public class RequestGift : BaseProtocol
    {
        public string code;
        public RequestGift()
            : base(Protocol_CS.CS_REQUEST_GIFT)
        { }
        /// <summary>
        /// Unlike the other messages, the pushed width comes from temp_code.Length after
        /// Convert2Bytes rather than from a constant. UnPack always reads 32 bytes, so the two
        /// sides line up only while that array stays 32 long.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            byte[] temp_code = new byte[32];
            NetFunction.Convert2Bytes(code, ref temp_code);
            pk.PushByteArray(temp_code, temp_code.Length);
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            // A fresh 32-byte array; PopByteArray fills it in place and never replaces it.
            byte[] temp_code = new byte[32];
            if (!unpack.PopByteArray(ref temp_code, temp_code.Length))
                return false;
            NetFunction.Convert2String(temp_code, ref code);
            return true;
        }
    }
    /// <summary>
    /// 请求购买验证
    /// </summary>
    public class RequestPurchaseVerification : BaseProtocol
    {
        public RequestPurchaseVerification()
            : base(Protocol_CS.CS_PURCHASE_VERIFICATION)
        { }
        /// <summary>
        /// Head-only message; no purchase data travels in the body.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }
    /// <summary>
    /// 请求登录奖励
    /// </summary>
    public class RequestLoginReward : BaseProtocol
    {
        public RequestLoginReward()
            : base(Protocol_CS.CS_LOGIN_REWARD)
        { }
        /// <summary>
        /// Head-only message, packed the same way as the heartbeat.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }
    /// <summary>
    /// 请求创建角色名
    /// </summary>
    public class RequestCreateRoleName : BaseProtocol
    {
        public string m_name;
        public RequestCreateRoleName()
            : base(Protocol_CS.CS_CREATE_ROLE_NAME)
        { }
        /// <summary>
        /// Body is the role name as a single 16-byte block, cut or zero-padded to that width.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            byte[] temp_name = new byte[ConstLength.MAX_NAMESIZE];
            NetFunction.Convert2Bytes(m_name, ref temp_name);
            pk.PushByteArray(temp_name, ConstLength.MAX_NAMESIZE);
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte[] temp_name = new byte[ConstLength.MAX_NAMESIZE];
            if (!unpack.PopByteArray(ref temp_name, ConstLength.MAX_NAMESIZE))
                return false;
            NetFunction.Convert2String(temp_name, ref m_name);
            return true;
        }
    }
    /// <summary>
    /// 请求修改用户数据
    /// </summary>
    public class RequestChgUserData : BaseProtocol
    {
        public Type m_Type;
        public UInt16 m_value;
        /// <summary>
        /// On the wire, ChgPsw is 0 and ChgIcon is 1, sent as the first body byte.
        /// </summary>
        public enum Type
        {
            ChgPsw,  //修改密码
            ChgIcon,//修改头像
        }
        /// <summary>
        /// Both kinds of change go out under the CS_ModifyPasswd command, so only the leading type
        /// byte tells them apart.
        /// </summary>
        public RequestChgUserData()
            : base(Protocol_CS.CS_ModifyPasswd)
        { }
        /// <summary>
        /// Body is 3 bytes: the type byte, then m_value as two little-endian bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte((byte)m_Type);
            pk.PushUInt16(m_value);
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// The type byte is cast to Type without a range check, so a byte such as 5 yields an
        /// m_Type value that the enum does not name.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte temp_type = 0;
            if (!unpack.PopByte(ref temp_type))
                return false;
            m_Type = (Type)temp_type;
            if (!unpack.PopUInt16(ref m_value))
                return false;
            return true;
        }
    }
    /// <summary>
    /// 进入房间
    /// </summary>
    public class RequestEnterRoom : BaseProtocol
    {
        public byte m_RoomType; 			//房间：4 ~ 2 
        public byte m_CannonIndex;			//cannon_index:	炮台序号：0 - 3;
        public RequestEnterRoom()
            : base(Protocol_CS.CS_EnterRoom)
        { }
        /// <summary>
        /// Body is two bytes, room type then cannon index, sent exactly as given.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte(m_RoomType);
            pk.PushByte(m_CannonIndex);
            this.MakePacket(pk);

            return pk;
        }

        /// <summary>
        /// Fails if the body holds fewer than two bytes; with one byte, m_RoomType is already set
        /// when it returns false.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopByte(ref m_RoomType))
                return false;
            if (!unpack.PopByte(ref m_CannonIndex))
                return false;
            return true;
        }
    }
    /// <summary>
    /// 退出房间
    /// </summary>
    public class RequestLeaveRoom : BaseProtocol
    {
        public RequestLeaveRoom()
            : base(Protocol_CS.CS_LeaveRoom)
        { }
        /// <summary>
        /// Head-only message; leaving needs no parameters.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);

            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            return true;
        }
    }


    /// <summary>
    /// 请求加入机器人
    /// </summary>	
    public class RequestRobotJoin : BaseProtocol
    {
        public RequestRobotJoin()
            : base(Protocol_CS.CS_AddRobot)
        { }
        /// <summary>
        /// Head-only message, packed the same way as the heartbeat.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            this.MakePacket(pk);
            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            return true; ;
        }
    }
    /// <summary>
    /// 请求取消机器人
    /// </summary>	
    public class RequestRobotCancel : BaseProtocol
    {
        public Type m_type;
        public Guid m_robotGUID;    //2018.09.09 新增，被踢出的机器人GUID。
        public RequestRobotCancel()
            : base(Protocol_CS.CS_CancelRobot)
        { }
        /// <summary>
        /// Body is 1 byte for Random, or 17 bytes for Appoint: the type byte followed by the 16
        /// bytes from Guid.ToByteArray, which matches GUID_LENGTH.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte((byte)m_type);
            // Only Appoint carries a GUID; any other m_type value sends the type byte alone.
            if (m_type == Type.Appoint)
            {
                pk.PushByteArray(m_robotGUID.ToByteArray(), ConstLength.GUID_LENGTH); //2018.09.09 新增，被踢出的机器人GUID。
            }
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// The GUID is read only when the type byte is 1. A one-byte body with type 1 therefore
        /// fails, while the same body with any other type succeeds.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte temp_type = 0;
            if (!unpack.PopByte(ref temp_type))
                return false;
            m_type = (Type)temp_type;
            if (m_type == Type.Appoint) //2018.09.09
            {
                byte[] temp_guid = new byte[ConstLength.GUID_LENGTH];
                if (!unpack.PopByteArray(ref temp_guid, ConstLength.GUID_LENGTH))
                    return false;
                // The 16 bytes are rebuilt into a Guid; when the type is not Appoint, m_robotGUID
                // keeps whatever value it had before.
                m_robotGUID = new Guid(temp_guid);
            }


            return true; ;
        }
        /// <summary>
        /// Random is 0 and Appoint is 1 on the wire.
        /// </summary>
        public enum Type
        {
            Random,
            Appoint,
        }
    }
    /// <summary>
    /// 切换炮台
    /// </summary>
    public class RequestChgCannon : BaseProtocol
    {
        public byte m_index;
        public RequestChgCannon()
            : base(Protocol_CS.CS_ChgSeat)
        { }
        /// <summary>
        /// One-byte body holding the cannon index to switch to.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte(m_index);

            this.MakePacket(pk);

            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopByte(ref m_index))
                return false;
            return true;
        }
    }
    /// <summary>
    /// 开火
    /// </summary>
    public class ReuqestFire : BaseProtocol
    {
        public byte m_iCannonIndex;
        public ReuqestFire()
            : base(Protocol_CS.CS_Fire)
        { }
        /// <summary>
        /// One-byte body: the index of the cannon that fired.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte(m_iCannonIndex);
            this.MakePacket(pk);

            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopByte(ref m_iCannonIndex))
                return false;

            return true;
        }
    }
    /// <summary>
    /// 击中鱼
    /// </summary>
    public class OnHitFish : BaseProtocol
    {
        public FishType m_type;
        public UInt16 m_score;
        public byte m_iCannonIndex;

        /// <summary>
        /// Added to the score to form the check value that travels beside it; both ends must use
        /// the same number.
        /// </summary>
        const UInt16 m_protectScore = 1678;						    //校验用
        public OnHitFish()
            : base(Protocol_CS.CS_HitFish)
        { }
        /// <summary>
        /// Clamps the score field itself to 3000 before packing, so m_score stays clamped after the
        /// call.
        /// </summary>
        public override PackPacket Pack()
        {
            if (m_score > 3000)
            {
                m_score = (UInt16)3000;
            }

            PackPacket pk = new PackPacket();

            // Body is 6 bytes: type byte, score, cannon index, check value. For example, score 500
            // sends check 2178 (500 + 1678); the largest check, 4678, still fits in 16 bits.
            pk.PushByte((byte)m_type);
            pk.PushUInt16(m_score);
            pk.PushByte(m_iCannonIndex);
            pk.PushUInt16((UInt16)(m_score + m_protectScore));
            this.MakePacket(pk);

            return pk;
        }

        /// <summary>
        /// Needs all 6 bytes or it returns false. A wrong check value does not fail the unpack; it
        /// only sets the score to zero.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte type_byte = 0;
            if (!unpack.PopByte(ref type_byte))
                return false;
            m_type = (FishType)type_byte;
            if (!unpack.PopUInt16(ref m_score))
                return false;
            if (!unpack.PopByte(ref m_iCannonIndex))
                return false;
            // The check below subtracts in int, so a value under 1678 goes negative and never
            // matches. For example, score 500 with check 2178 is kept, while score 500 with check
            // 2000 becomes 0.
            UInt16 encrypt_score = 0;
            if (!unpack.PopUInt16(ref encrypt_score))
                return false;

            // 防止加密验证后还是无法判断解包是否正常
            if (encrypt_score - m_protectScore != m_score)
                m_score = 0;
            // Clamping comes after the check, so score 4000 arriving with check 5678 passes the
            // check and is stored as 3000.
            if (m_score > 3000)
            {
                m_score = (UInt16)3000;
            }
            return true;
        }
    }

    /// <summary>
    ///	刷新话费鱼
    /// </summary>
    public class RefeshHuafeiFish : BaseProtocol
    {
        public UInt16 m_score;
        public RefeshHuafeiFish()
            : base(Protocol_CS.CS_RefushHuafeiFish)
        { }
        /// <summary>
        /// Body is the score as two little-endian bytes, so 300 goes out as 2C 01.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushUInt16(m_score);
            this.MakePacket(pk);

            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopUInt16(ref m_score))
                return false;
            return true;
        }
    }



    /// <summary>
    ///	刷新特殊鱼
    /// </summary>
    public class RefeshSpecialFish : BaseProtocol
    {
        public FishType m_fishType;
        public UInt16 m_score;
        public RefeshSpecialFish()
            : base(Protocol_CS.CS_RefushSpecialFish)
        { }
        /// <summary>
        /// Body is 3 bytes: the fish type cast to one byte, then the score.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte((byte)m_fishType);
            pk.PushUInt16(m_score);
            this.MakePacket(pk);

            return pk;
        }

        /// <summary>
        /// Any byte is cast to FishType without a range check.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte temp_fish = 0;
            if (!unpack.PopByte(ref temp_fish))
                return false;
            m_fishType = (FishType)temp_fish;
            if (!unpack.PopUInt16(ref m_score))
                return false;
            return true;
        }
    }

    /// <summary>
    ///	打话费鱼兑换
    /// </summary>
    public class RequestExchangeHuafei : BaseProtocol
    {
        public byte m_index;        //兑换类型;0:10元话费;1:30元话费;2:50元话费;3:100元话费
        public UInt64 m_PhoneNumber; //电话号码
        public RequestExchangeHuafei()
            : base(Protocol_CS.CS_GetHFCard)
        { }
        /// <summary>
        /// Body is 9 bytes: the exchange index, then the phone number as eight little-endian bytes
        /// with the low half first.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();

            pk.PushByte(m_index);
            pk.PushUInt64(m_PhoneNumber);

            this.MakePacket(pk);

            return pk;
        }

        /// <summary>
        /// Fails if fewer than 9 bytes arrive; PopUInt64 checks all eight bytes before reading
        /// either half.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopByte(ref m_index))
                return false;
            if (!unpack.PopUInt64(ref m_PhoneNumber))
                return false;
            return true;
        }
    }


    /// <summary>
    /// 请求VIP升级
    /// </summary>
    public class RequestUpgradeVIP : BaseProtocol
    {
        public byte m_VipLv;   //玩家当前vip等级
        public RequestUpgradeVIP()
            : base(Protocol_CS.CS_REQUEST_UPGRADE_VIP)
        { }
        /// <summary>
        /// Body is the single level byte.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte(m_VipLv);
            this.MakePacket(pk);

            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopByte(ref m_VipLv))
                return false;
            return true;
        }
    }

    /// <summary>
    /// 请求购买礼包
    /// </summary>
    public class RequestBuyGift : BaseProtocol
    {
        public byte m_index;   //礼包的ID:1;2;3;4
        public RequestBuyGift()
            : base(Protocol_CS.CS_REQUEST_BUY_GIFT)
        { }
        /// <summary>
        /// One-byte body; the index is sent without checking it against the IDs listed beside the
        /// field.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte(m_index);
            this.MakePacket(pk);

            return pk;
        }

        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            if (!unpack.PopByte(ref m_index))
                return false;
            return true;
        }
    }

    /// <summary>
    /// 请求操作邮件
    /// </summary>
    public class RequestOpenEmail : BaseProtocol
    {
        public Type m_Type;
        public UInt64 m_EmailID;
        /// <summary>
        /// Read is 0 and GetAttachments is 1 on the wire.
        /// </summary>
        public enum Type
        {
            Read,  //阅读邮件
            GetAttachments,//领取附件
        }
        public RequestOpenEmail()
            : base(Protocol_CS.CS_OPEN_EMAIL)
        { }
        /// <summary>
        /// Body is 9 bytes: the action byte, then the email ID as eight little-endian bytes.
        /// </summary>
        public override PackPacket Pack()
        {
            PackPacket pk = new PackPacket();
            pk.PushByte((byte)m_Type);
            pk.PushUInt64(m_EmailID);
            this.MakePacket(pk);
            return pk;
        }

        /// <summary>
        /// The action byte is cast to Type unchecked, then the 8-byte ID is read; a body shorter
        /// than 9 bytes fails.
        /// </summary>
        public override bool UnPack(byte[] byte_list)
        {
            UnPackPacket unpack = new UnPackPacket(byte_list);
            byte temp_type = 0;
            if (!unpack.PopByte(ref temp_type))
                return false;
            m_Type = (Type)temp_type;
            if (!unpack.PopUInt64(ref m_EmailID))
                return false;
            return true;
        }
    }
}
