/*
 * Fixed sizes shared by the message classes. Each string field travels as a block of exactly its
 * width, so both ends must agree on these numbers.
 */
using UnityEngine;

//共通约定，定义包大小，玩家名，账号，密码等各种一个地方
public class ConstLength
{
        public const float TIME_OUT = 15.0f;						//每包的cmd命令最大超时时间
        public const int MAX_NAMESIZE = 16;                         //玩家名字最大长度
        public const int MAX_ACCOUNT = 16;                          //账号名字最大长度
        public const int MAX_PASSWORD = 16;							//账号密码最大长度
        public const int MAX_DEVICEID = 96;							//设备号最大长度
        public const int MAX_GUID = 64;								//帐号或者会话ID的最大长度     
        public const int MAX_ROOM_MEMBER_NUM = 4;					//每房间玩家人数最大值	
        public const int GUID_LENGTH = 16;							//会话ID长度
        public const int MAX_CHANNEL = 16;							//渠道名字长度	
        public const int MAX_THIRD_USER_NAME_SIZE = 96;				//WC昵称最大长度
}
