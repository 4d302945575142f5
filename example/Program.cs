using System;
using System.Text;
using OtelDoorLock;

// Front desk: writes a guest card, reads it back, shows what it holds, then erases it.
// Arguments: DLS code, room number (10 characters), lock number, begin date, end date.
int dls = int.Parse(args[0]);
byte usb = 0x10;
byte[] card = new byte[128], read = new byte[128], type = new byte[16], lockNo = new byte[16], end = new byte[16];
string Text(byte[] buffer) => Encoding.ASCII.GetString(buffer).TrimEnd('\0');

Console.WriteLine($"initializeUSB: {SolmelorProRF.initializeUSB(usb)}");
int rc = SolmelorProRF.GuestCard(usb, dls, 1, 0, byte.Parse(args[2]), 0x4F,
    args[3].ToCharArray(), args[4].ToCharArray(), args[1].ToCharArray(), card);
Console.WriteLine($"GuestCard: {rc} {Text(card)}");
Console.WriteLine($"ReadCard: {SolmelorProRF.ReadCard(usb, read)} {Text(read)}");
Console.WriteLine($"card type: {SolmelorProRF.GetCardTypeByCardDataStr(read, type)} {Text(type)}");
Console.WriteLine($"lock no: {SolmelorProRF.GetGuestLockNoByCardDataStr(dls, read, lockNo)} {Text(lockNo)}");
Console.WriteLine($"end date: {SolmelorProRF.GetGuestETimeByCardDataStr(dls, read, end)} {Text(end)}");
Console.WriteLine($"CardErase: {SolmelorProRF.CardErase(usb, dls, read)} {Text(read)}");
