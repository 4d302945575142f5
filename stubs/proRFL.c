/* Stand-in for proRFL.dll, the encoder maker's library, and for the USB encoder with the one card
 * on it, which are not on these machines. Built by stubs/proRFL.targets as proRFL.dll.
 *
 * Card frame, 48 bytes, handed out as 96 upper-case hex digits and a NUL:
 *   0 card no, 1 guest lock no, 2 pass doors, 3-10 begin date, 11-18 end date, 19-28 room no,
 *   29 card type, 30-33 hotel identity code (dlscoid, big-endian), 34 dai, 35-38 start time,
 *   39 week mask, 40-47 what else the call adds (guest card no, alarm and tips, download flag,
 *   weeks, group no and flag).
 * Dates, times, room and guest card numbers are stored as the characters given.
 * Card types: 0 blank, 1 limit, 2 guest, 3 master, 4 reset, 5 record, 6 room set, 7 time set,
 *   8 group set, 9 emergency, 10 building, 11 floor.
 * Status codes: 0 done, 1 link not open, 2 not USB (flagusb is not 0x10), 3 hotel identity code
 *   differs, 4 not a record card.
 */
#include <stdio.h>
#include <string.h>

typedef unsigned char BYTE;

#define FRAME 48

static BYTE card[FRAME];
static int linked;

static int reach(BYTE flag)
{
    return !linked ? 1 : flag != 0x10 ? 2 : 0;
}

static void hexout(BYTE *out)
{
    for (int i = 0; i < FRAME; i++)
        sprintf((char *)out + 2 * i, "%02X", card[i]);
}

static void unhex(const BYTE *s, BYTE *f)
{
    for (int i = 0; i < FRAME; i++)
    {
        unsigned v = 0;
        sscanf((const char *)s + 2 * i, "%2x", &v);
        f[i] = (BYTE)v;
    }
}

static int coidof(const BYTE *f)
{
    return f[30] << 24 | f[31] << 16 | f[32] << 8 | f[33];
}

/* Reads a card for the guest parsers: 3 when dlscoid is not the card's hotel identity code. */
static int guest(int dlscoid, const BYTE *s, BYTE *f)
{
    unhex(s, f);
    return coidof(f) != dlscoid ? 3 : 0;
}

static void put(int i, const void *s, int n)
{
    if (s)
        memcpy(card + i, s, n);
}

/* One helper for every card-writing call; a NULL string leaves its field zero. */
static int make(BYTE flag, int coid, BYTE no, BYTE dai, BYTE type, BYTE lock, BYTE doors,
                const char *b, const char *e, const char *room, const char *stime, BYTE week,
                const void *more, int nmore, BYTE *out)
{
    int rc = reach(flag);
    if (rc)
        return rc;
    memset(card, 0, FRAME);
    card[0] = no;
    card[1] = lock;
    card[2] = doors;
    put(3, b, 8);
    put(11, e, 8);
    put(19, room, 10);
    card[29] = type;
    for (int i = 0; i < 4; i++)
        card[30 + i] = (BYTE)(coid >> (24 - 8 * i));
    card[34] = dai;
    put(35, stime, 4);
    card[39] = week;
    put(40, more, nmore);
    hexout(out);
    return 0;
}

int initializeUSB(BYTE aType)
{
    linked = 1;
    return 0;
}

int Buzzer(BYTE flagusb, int sc)
{
    return reach(flagusb);
}

int GetDLLVersion(BYTE *aType)
{
    strcpy((char *)aType, "$0.1.0");
    return 0;
}

int ReadCard(BYTE flagusb, BYTE *carddata)
{
    int rc = reach(flagusb);
    if (!rc)
        hexout(carddata);
    return rc;
}

int DirectReadUSB(BYTE flagusb, BYTE *carddata)
{
    return ReadCard(flagusb, carddata);
}

int ReadRecord(BYTE flagusb, BYTE *carddata)
{
    int rc = reach(flagusb);
    if (!rc && card[29] != 5)
        rc = 4;
    if (!rc)
        hexout(carddata);
    return rc;
}

int CardErase(BYTE aType, int coid, BYTE *carddata)
{
    int rc = reach(aType);
    if (!rc && card[29] && coidof(card) != coid)
        rc = 3;
    if (rc)
        return rc;
    memset(card, 0, FRAME);
    hexout(carddata);
    return 0;
}

int GetCardTypeByCardDataStr(BYTE *carddata, BYTE *cardtype)
{
    BYTE f[FRAME];
    unhex(carddata, f);
    sprintf((char *)cardtype, "%d", f[29]);
    return 0;
}

int GetGuestLockNoByCardDataStr(int dlscoid, BYTE *carddata, BYTE *lockno)
{
    BYTE f[FRAME];
    if (guest(dlscoid, carddata, f))
        return 3;
    sprintf((char *)lockno, "%d", f[1]);
    return 0;
}

int GetGuestETimeByCardDataStr(int dlscoid, BYTE *carddata, BYTE *ETime)
{
    BYTE f[FRAME];
    if (guest(dlscoid, carddata, f))
        return 3;
    memcpy(ETime, f + 11, 8);
    ETime[8] = 0;
    return 0;
}

int LimitCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, const char *BDate, BYTE *LcardNo, BYTE *cardbuf)
{
    return make(flagusb, dlscoid, cardno, dai, 1, 0, 0, BDate, NULL, NULL, NULL, 0, LcardNo, 8, cardbuf);
}

int GuestCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE llock, BYTE pdoors, const char *BDate, const char *EDate, const char *RoomNo, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 2, llock, pdoors, BDate, EDate, RoomNo, NULL, 0, NULL, 0, cardhexstr);
}

int MasterCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, const char *BDate, const char *EDate, const char *STime, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 3, llock, pdoors, BDate, EDate, NULL, STime, Weekmask, NULL, 0, cardhexstr);
}

int ResetCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE alarm, BYTE tips, const char *BDate, BYTE *cardhexstr)
{
    BYTE more[2] = { alarm, tips };
    return make(flagusb, dlscoid, cardno, dai, 4, 0, 0, BDate, NULL, NULL, NULL, 0, more, 2, cardhexstr);
}

int RecordCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE fdownload, const char *BDate, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 5, 0, 0, BDate, NULL, NULL, NULL, 0, &fdownload, 1, cardhexstr);
}

int RoomSetCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE pdoors, const char *BDate, const char *RoomNo, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 6, 0, pdoors, BDate, NULL, RoomNo, NULL, 0, NULL, 0, cardhexstr);
}

int TimeSetCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE weeks, const char *BDate, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 7, 0, 0, BDate, NULL, NULL, NULL, 0, &weeks, 1, cardhexstr);
}

int GroupSetCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, const char *BDate, BYTE groupNo, BYTE fGroup, BYTE *cardhexstr)
{
    BYTE more[2] = { groupNo, fGroup };
    return make(flagusb, dlscoid, cardno, dai, 8, 0, 0, BDate, NULL, NULL, NULL, 0, more, 2, cardhexstr);
}

int EmergencyCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, const char *BDate, const char *STime, const char *EDate, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 9, llock, pdoors, BDate, EDate, NULL, STime, Weekmask, NULL, 0, cardhexstr);
}

int BuildingCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, const char *BDate, const char *STime, const char *EDate, const char *RoomNo, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 10, llock, pdoors, BDate, EDate, RoomNo, STime, Weekmask, NULL, 0, cardhexstr);
}

int FloorCard(BYTE flagusb, int dlscoid, BYTE cardno, BYTE dai, BYTE llock, BYTE pdoors, BYTE Weekmask, const char *BDate, const char *EDate, const char *STime, const char *RoomNo, BYTE *cardhexstr)
{
    return make(flagusb, dlscoid, cardno, dai, 11, llock, pdoors, BDate, EDate, RoomNo, STime, Weekmask, NULL, 0, cardhexstr);
}
