using System.Runtime.InteropServices;


namespace OtelDoorLock
{
    /// <summary>
    /// Static P/Invoke wrappers over proRFL.dll, with no state of their own. Every byte[] and
    /// char[] is a buffer the caller allocates, and the native side writes into it or reads from
    /// it. No length is ever passed, so each buffer must be at least as large as the library
    /// expects. A short array lets the native code write past its end, which can corrupt memory
    /// instead of raising an exception. No CharSet is given, so char[] arguments are marshalled as
    /// ANSI. Each date and time field therefore reaches the library as single-byte digits, for
    /// example "20110701" as 8 bytes. Arrays are passed as [In] by default, but blittable byte[]
    /// buffers are pinned, so native writes show up in the managed array. char[] is not blittable,
    /// which means data the library writes into a char[] is not copied back. The DLL is loaded into
    /// the calling process, so its bitness must match the process.
    /// </summary>
    public class SolmelorProRF
    {

        /// <summary>
        /// Opens the USB link to the encoder. The int it returns is the library's own status code;
        /// this wrapper neither checks it nor throws on it. aType is passed through unchanged, and
        /// callers decide its value.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int initializeUSB(byte aType);
        //A.1.3.2	卡片蜂鸣器:
        //函数声明如下:
        //int Buzzer(BYTE flagusb,int sc);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //sc：蜂鸣器响动时间

        [DllImport("proRFL.dll")]
        public static extern int Buzzer(byte flagusb, int sc);

        //A.1.3.3	获取动态库的版本号
        //函数声明如下:
        //int GetDLLVersion(BYTE* aType)
        //参数说明:
        //aType,用来接收返回的数据，返回的字符串是“$2.0.0”或“$1.1.0”（其中版本号视具体库版本而定）
        [DllImport("proRFL.dll")]
        public static extern int GetDLLVersion(byte[] aType);
        //A.1.3.4	读卡片信息:
        //函数声明如下:

        //int ReadCard(BYTE flagusb, BYTE *carddata);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10，
        //carddata,内含读出卡号、卡型等信息，长度可调用 int DataLength1(void) 函数获得。
        [DllImport("proRFL.dll")]
        public static extern int ReadCard(byte flagusb, byte[] carddata); //USB için 0x10 direk 0x00

        //A.1.3.5	擦除卡片:
        //函数声明如下:
        //int CardErase(BYTE aType,int coid,BYTE* carddata);
        //参数说明:
        //A.1.3.5 carddata                  
        // Direkt Simple Carderase okumak icin 14 byte boyutunda oku (okunabilen allanlar 0,1,5,13,139 max dur)
        // carderase ise 13 boyutunda geri okuma sonucu.
        // aType: direkt  rs232 //0x00;ya da USB //0x10;
        // coid  gonderilen otel id coid bilgisi
        // carddata otel kart bilgilerini requestte geri gelen bilgiden alir.
        //Hotel identity code.(range 0~15)
        //Parameter structure of valid card:
        //frame begin              0 byte
        //Reserve                  1 byte
        //Card No.                 2,3 byte
        //Guest card               4 byte
        //guest lock No.           5 byte
        //Pass doors               6 byte
        //Begin time of end-user   7,8 byte
        //End time of end-user     9,10 byte
        //Room No.                 11 byte
        //Card type                12 byte
        //Guest card running       13 byte
        //???                      14 byte
        //Class code               15 byte
        //Storey or hotel No.      16 byte
        //Room No.                 17,18 byte
        //Hotel identity code      19 byte
        //???                      20 byte
        //???                      21 byte

        [DllImport("proRFL.dll")]
        public static extern int CardErase(byte aType, int coid, byte[] carddata);

        //A.1.4.2	限制 卡:
        //函数声明如下:
        //int LimitCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, char *BDate, BYTE *LcardNo, BYTE *cardbuf);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码需与读卡器代表码一致
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //BDate,开始日期：8个字节，格式：年月日，例如： 20110701
        //LcardNo,客人卡号，需8个ASCii码
        //cardbuf,键卡片信息保存再cardbuf中。
        [DllImport("proRFL.dll")]
        public static extern int LimitCard(byte flagusb, int dlscoid, byte cardno, byte dai, char[] BDate, byte[] LcardNo, byte[] cardbuf);

        //A.1.4.3	客人卡:
        //函数声明如下:
        //int GuestCard(BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE llock, BYTE pdoors,char *BDate, char *EDate, char *RoomNo, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码需与读器代表码一致
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //llock,锁号：0＝UN; 1＝LA; 2＝LB; 3＝LC; 4＝LD; 5＝LE; 6＝LF; 7＝LG; 8＝LH; 9＝LI;A＝LJ; B＝LK; C＝LL; D＝LM; E＝LN; F＝LO;
        //BDate,开始日期：8个字节，格式：年月日，例如： 20110701
        //EDate,结束日期：8个字节，格式：年月日，例如： 20110701
        //RoomNo,10个字节的ASCii码
        [DllImport("proRFL.dll")]
        public static extern int GuestCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte llock, byte pdoors, char[] BDate, char[] EDate, char[] RoomNo, byte[] cardhexstr);

        /// <summary>
        /// Takes a carddata buffer as filled by ReadCard or DirectReadUSB and writes the card type
        /// into cardtype. cardtype must already be allocated. Passing a carddata buffer that was
        /// never filled means the library parses whatever bytes it holds.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int GetCardTypeByCardDataStr(byte[] carddata, byte[] cardtype);

        /// <summary>
        /// Extracts the guest lock number from data already read, so no card needs to be present.
        /// dlscoid goes to the library along with the card data. The comments on the card-writing
        /// calls say the DLS code must match the reader's code, so a different code here may give a
        /// wrong result or a failure code. lockno is an output buffer the caller sizes.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int GetGuestLockNoByCardDataStr(int dlscoid, byte[] carddata, byte[] lockno);

        /// <summary>
        /// Same pattern as the lock-number call: dlscoid plus an already-read carddata buffer, with
        /// the guest end time written into ETime. The caller must allocate ETime large enough for
        /// the string the library writes.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int GetGuestETimeByCardDataStr(int dlscoid, byte[] carddata, byte[] ETime);

        /// <summary>
        /// Reads the card on the encoder into carddata. flagusb follows the same convention as the
        /// other calls: 0x10 for USB, 0x00 for direct. The buffer must already be large enough for
        /// the full card frame, because no size is passed.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int DirectReadUSB(byte flagusb, byte[] carddata);

        /// <summary>
        /// Reads the lock records held on the card into carddata, using the same flagusb
        /// convention. Records can take more bytes than a plain card read, so size the buffer for
        /// the records, not the card frame.
        /// </summary>
        [DllImport("proRFL.dll")]
        public static extern int ReadRecord(byte flagusb, byte[] carddata);

        //A.1.4.3	经理卡:
        //函数声明如下:
        //int MasterCard (BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, char *BDate,char *EDate, char *STime, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码需与读器代表码一致
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //llock,锁号：0x0000(一代系列)，传主代表码(二代系列)
        //pdoors, 开锁次数：0x4F＝约定开锁次数，0x01~0x4F 一次~79次，0x50＝50次，0x51＝100次，0x52＝200次，0x53＝300次，0x5A＝ 一直开锁
        //Weekmask 0x0F,一直开锁
        //BDate,客人开始日期：8个字节，格式：年月日，例如： 20041026
        //EDate,客人结束日期：8个字节，格式：年月日，例如： 20041026
        //STime,开始时间：4个字节，格式：小时分钟，例如：1808
        [DllImport("proRFL.dll")]
        public static extern int MasterCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte llock, byte pdoors, byte Weekmask, char[] BDate, char[] EDate, char[] STime, byte[] cardhexstr);

        //A.1.4.4	重置卡:
        //函数声明如下:
        //int ResetCard(BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE alarm, BYTE tips, char *BDate, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //alarm,是否发出声音提示，1＝是，0＝否
        //tips,是否显示卡片信息提示框，1＝是，0＝否，在USB方式中，总是显示
        //BDate,制卡日期，8字节，例如：20050101
        [DllImport("proRFL.dll")]
        public static extern int ResetCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte alarm, byte tips, char[] BDate, byte[] cardhexstr);

        //A.1.4.5	记录卡:
        //函数声明如下:
        //int RecordCard(BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE fdownload, char *BDate, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //fdownload,是否下传记录，1＝是，0＝否
        //BDate,开始日期：8个字节，格式：年月日，例如： 20110101
        [DllImport("proRFL.dll")]
        public static extern int RecordCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte fdownload, char[] BDate, byte[] cardhexstr);

        //A.1.4.6	房号设置卡:
        //函数声明如下:
        //int RoomSetCard(BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE pdoors, char *BDate, BYTE *RoomNo, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //pdoors,房号位数：5＝五位房号，4＝四位房号
        //BDate,开始日期：8个字节，格式：年月日，例如： 20110101
        //RoomNo,10个字节
        [DllImport("proRFL.dll")]
        public static extern int RoomSetCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte pdoors, char[] BDate, char[] RoomNo, byte[] cardhexstr);

        //A.1.4.7	时间设置卡:
        //函数声明如下:
        //int TimeSetCard(BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE weeks, char *BDate, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //weeks,保留参数，可置0
        //BDate,开始日期：8个字节，格式：年月日，例如： 20110101
        //注：制作此卡需要将门锁进入‘设置时间’状态后使用。
        [DllImport("proRFL.dll")]
        public static extern int TimeSetCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte weeks, char[] BDate, byte[] cardhexstr);
        
        //A.1.4.8	群组代表设置卡:
        //函数声明如下:
        //int GroupSetCard(BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, char *BDate, BYTE groupNo, BYTE fGroup, BYTE *cardhexstr);

        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //BDate,开始日期：8个字节，格式：年月日，例如： 20110101
        //groupNo,群组号码：0x00～0xFF
        //fGroup,是否重新设置，0＝否，1＝是，如要做不同的群组代表，需将此参数设为1
        [DllImport("proRFL.dll")]
        public static extern int GroupSetCard(byte flagusb, int dlscoid, byte cardno, byte dai, char[] BDate, byte groupNo, byte fGroup, byte[] cardhexstr);
        
        //A.1.4.9	紧急卡:
        //函数声明如下:
        //int EmergencyCard (BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, char *BDate,char *STime, char *EDate, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //llock,锁号：0＝UN; 1＝LA; 2＝LB; 3＝LC; 4＝LD; 5＝LE; 6＝LF; 7＝LG; 8＝LH; 9＝LI; A＝LJ; B＝LK; C＝LL; D＝LM; E＝LN; F＝LO;
        //pdoors, 开锁次数：0x4F＝约定开锁次数，0x01~0x4F 一次~79次，0x50＝50次
        //Weekmask 0x0F,一直开锁
        //BDate,客人开始日期：8个字节，格式：年月日，例如： 20041026
        //STime,开始时间：4个字节，格式：小时分钟，例如：1808
        //EDate,客人结束日期：8个字节，格式：年月日，例如： 20041026
        [DllImport("proRFL.dll")]
        public static extern int EmergencyCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte llock, byte pdoors, byte Weekmask, char[] BDate, char[] STime, char[] EDate, byte[] cardhexstr);

        //A.1.4.10客人同层卡:
        //函数声明如下:
        //int BuildingCard (BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, char *BDate,char *STime, char *EDate, char *RoomNo, BYTE  *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //llock,锁号：0＝UN; 1＝LA; 2＝LB; 3＝LC; 4＝LD; 5＝LE; 6＝LF; 7＝LG; 8＝LH; 9＝LI;A＝LJ; B＝LK; C＝LL; D＝LM; E＝LN; F＝LO;
        //pdoors, 开锁次数：0x4F＝约定开锁次数，0x01~0x4F 一次~79次，0x50＝50次
        //Weekmask 0x0F,一直开锁
        //BDate,客人开始日期：8个字节，格式：年月日，例如： 20041026
        //EDate,客人结束日期：8个字节，格式：年月日，例如： 20041026
        //STime,开始时间：4个字节，格式：小时分钟，例如：1808
        [DllImport("proRFL.dll")]
        public static extern int BuildingCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte llock, byte pdoors, byte Weekmask, char[] BDate, char[] STime, char[] EDate, char[] RoomNo, byte[] cardhexstr);

        //A.1.4.11客人卡（层）:
        //函数声明如下:
        //int FloorCard (BYTE flagusb, int dlscoid, BYTE cardno,BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, char *BDate,char *EDate, char STime, char *RoomNo, BYTE *cardhexstr);
        //参数说明:
        //flagusb,直连方式：0x00；USB方式：0x10
        //dlscoid,DLS代表码
        //cardno,卡号：0x0000－0xFFFF
        //dai：代：0－F
        //llock,锁号：0＝UN;
        //pdoors, 开锁次数：0x4F＝约定开锁次数，0x01~0x4F 一次~79次，0x50＝50次
        //Weekmask 0x0F,一直开锁
        //BDate,客人开始日期：8个字节，格式：年月日，例如： 20041026
        //EDate,客人结束日期：8个字节，格式：年月日，例如： 20041026
        //STime,开始时间：4个字节，格式：小时分钟，例如：1808
        [DllImport("proRFL.dll")]
        public static extern int FloorCard(byte flagusb, int dlscoid, byte cardno, byte dai, byte llock, byte pdoors, byte Weekmask, char[] BDate, char[] EDate, char[] STime, char[] RoomNo, byte[] cardhexstr);
    }
}
