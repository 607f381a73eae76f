/*
 * Copies fixed regions of a controller card's memory into .bin files and overwrites a set of
 * regions with a buffer from XxControllerHelper.MakeClearPrimaryData, doing all device traffic
 * through XxControllerSelfTestToolController.Instance. ReadPrimaryInfo calls fourteen private
 * readers in a fixed order. Each reader parses the output and card indexes, pairs them with a hex
 * start address and a byte length in a SelfTestReadRequestV1, sends it with GetV1, decodes the
 * Base64 reply and writes the bytes to a file under filesPath. ClearPrimaryInfo chains sixteen
 * private clearers with &&; each sends a SelfTestWriteRequestV1 through WriteV1 and returns its
 * success flag. The class holds no fields, so calls share no state here, and exceptions raised
 * inside every reader's and clearer's try block are logged, not passed to the caller.
 */
using Common.Log;
using SI.ControllerMode.XxController;
using Singleton;
using System;
using System.Collections.Generic;
using System.IO;

namespace SI.ControllerNetworkLayer.SelfTestDoor
{
    /// <summary>
    /// Declares no fields of its own, so every method below works only from its arguments and the
    /// shared tool controller instance, and the read and clear paths do not depend on each other or
    /// on call order.
    /// </summary>
    public class SelfTestOperate : NormalSingleton<SelfTestOperate>
    {
       /// <summary>
       /// 读取原始信息
       /// </summary>
        public void ReadPrimaryInfo(string ip,string filesPath, int type, string outputIndex, string cardIndex,int subCardId=0)
        {
            // The readers run one after another, and each catches its own exceptions, so a failed
            // region only loses its own file and the remaining regions are still read. Within this
            // class, every region goes through the same output index, card index and sub-card id.
            ReadParameters200(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParameters300(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParameters400(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParameters500(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParameters600(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParametersE00(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParametersF00(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            // subCardId defaults to 0 here, while every private reader declares -1; because this
            // method always passes the value explicitly, the private defaults never apply on this
            // path.
            ReadParameters1000(ip, filesPath, type, outputIndex, cardIndex, subCardId); 
            ReadParameters1C00(ip, filesPath, type, outputIndex, cardIndex, subCardId);          
            ReadParameters1B00(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParameters1D00(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            // This reader takes no type argument; its sixteen regions come from the table built
            // inside it rather than from one address per method.
            ReadParametersOther(ip, filesPath,  outputIndex, cardIndex, subCardId);
            // Reads from 0x2000800, which is 0x800 = 2048 bytes past 0x2000000, so it starts right
            // where the 2048-byte region saved as 200.bin ends.
            ReadParameters2000800(ip, filesPath, type, outputIndex, cardIndex, subCardId);
            ReadParameters2a00(ip, filesPath, type, outputIndex, cardIndex, subCardId);
        }

        /// <summary>
        /// Saves 2048 bytes starting at 0x2000000 as 200.bin; the type parameter is accepted but
        /// not read in the body.
        /// </summary>
        private void ReadParameters200(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                // The backslash is added by plain concatenation, so filesPath "C:\dump" gives
                // "C:\dump\200.bin"; the folder must already exist or WriteAllBytes throws and the
                // catch below logs it.
                string path = filesPath + "\\200.bin";
                // int.Parse throws FormatException on empty or non-numeric text and
                // ArgumentNullException on null; both land in the catch, so no request is sent and
                // no file is written.
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                // Parsing the text with base 16 gives 0x2000000 = 33554432; the int is later cast
                // to uint for the request.
                int addr = Convert.ToInt32("2000000", 16);
                int length = 2048;
                // Carries output number, card id, start address, byte count, a fixed 0 and the
                // sub-card id through to GetV1.
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                // GetV1 returns the region as a Base64 string; reads pass 150000 as the last
                // argument, while the clear path passes 30000 to WriteV1.
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                // Convert.FromBase64String throws on null or malformed text, which the catch logs.
                // WriteAllBytes replaces an existing file of the same name, and the decoded length
                // is written as received, without a check against length.
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller cannot tell which regions were
                // saved except by looking for the files.
                LogHelper.WriteLog("SelfTestOperate.ReadParameters200", ex, ErrLevel.NestedException);
            }
        }

        /// <summary>
        /// Same flow as ReadParameters200, for 8192 bytes starting at 0x3000000 (50331648), written
        /// to 300.bin.
        /// </summary>
        private void ReadParameters300(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\300.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("3000000", 16);
                // 8192 = 0x2000, so this file covers 0x3000000 up to 0x3001FFF; two table entries
                // in ReadParametersOther read again from inside and just past this span.
                int length = 8192;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters300", ex, ErrLevel.NestedException);
            }


        }

        /// <summary>
        /// Same flow as ReadParameters200, for 65536 bytes starting at 0x4000000, written to
        /// 400.bin.
        /// </summary>
        private void ReadParameters400(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\400.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("4000000", 16);
                // 65536 = 0x10000 bytes, one of the two largest fixed lengths among these
                // single-region readers, the other being ReadParameters1D00.
                int length = 65536;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters400", ex, ErrLevel.NestedException);
            }
        }

        /// <summary>
        /// Same flow as ReadParameters200, for 3072 bytes (0xC00) starting at 0x5000000, written to
        /// 500.bin.
        /// </summary>
        private void ReadParameters500(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\500.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("5000000", 16);
                int length = 3072;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters500", ex, ErrLevel.NestedException);
            }
        }

        /// <summary>
        /// Same flow as ReadParameters200, for 1024 bytes starting at 0x6000000, written to
        /// 600.bin.
        /// </summary>
        private void ReadParameters600(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\600.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("6000000", 16);
                // 1024 = 0x400, so this covers 0x6000000 to 0x60003FF; the 6000200 entry in
                // ReadParametersOther reads the upper 0x200 bytes of the same span into a separate
                // file.
                int length = 1024;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters600", ex, ErrLevel.NestedException);
            }

        }

        /// <summary>
        /// Same flow as ReadParameters200, for 512 bytes starting at 0xE000000 (234881024), written
        /// to e00.bin with a lowercase name.
        /// </summary>
        private void ReadParametersE00(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\e00.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("e000000", 16);
                int length = 512;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParametersE00", ex, ErrLevel.NestedException);
            }


        }

        /// <summary>
        /// Same flow as ReadParameters200, for 2048 bytes starting at 0xF000000, written to
        /// f00.bin.
        /// </summary>
        private void ReadParametersF00(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\f00.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("f000000", 16);
                int length = 2048;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParametersF00", ex, ErrLevel.NestedException);
            }
        }

        /// <summary>
        /// Same flow as ReadParameters200, for 4096 bytes starting at 0x10000000 (268435456),
        /// written to 1000.bin.
        /// </summary>
        private void ReadParameters1000(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\1000.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("10000000", 16);
                int length = 4096;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters1000", ex, ErrLevel.NestedException);
            }

        }
        /// <summary>
        /// Same flow as ReadParameters200, for 512 bytes starting at 0x1C000000, written to
        /// 1c00.bin; ReadPrimaryInfo calls it before ReadParameters1B00.
        /// </summary>
        private void ReadParameters1C00(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\1c00.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("1c000000", 16);
                int length = 512;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters1C00", ex, ErrLevel.NestedException);
            }

        }

        /// <summary>
        /// Same flow as ReadParameters200, for 2048 bytes starting at 0x1B000000, written to
        /// 1b00.bin.
        /// </summary>
        private void ReadParameters1B00(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\1b00.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("1b000000", 16);
                int length = 2048;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters1B00", ex, ErrLevel.NestedException);
            }


        }

        /// <summary>
        /// Same flow as ReadParameters200, for 65536 bytes starting at 0x1D000000 (486539264),
        /// written to 1d00.bin.
        /// </summary>
        private void ReadParameters1D00(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\1d00.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("1d000000", 16);
                int length = 65536;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ReadParameters1D00", ex, ErrLevel.NestedException);
            }
        }


        /// <summary>
        /// Reads every region in a local table in list order, each inside its own try, so one
        /// failing entry is logged and the loop moves on to the next.
        /// </summary>
        private void ReadParametersOther(string ip, string filesPath,  string outputIndex, string cardIndex, int subCardId = -1)
        {
            // Each tuple holds the output file name, the start address written as text that is
            // parsed as hexadecimal further down, and the byte count.
            List<Tuple<string, string, int>> lstAddr = new List<Tuple<string, string, int>>();
            // 6000200 is formatted in decimal as "6000200" and later parsed as hex to 0x6000200;
            // with 0x200 bytes it ends at 0x60003FF, inside the 600.bin span.
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 6000200), 6000200.ToString(), 0x200));

            // Adds eight entries. For i = 3 the name is "3703.bin" and the address text is
            // 37000000 + 30000 = "37030000", which parses as hex to 0x37030000, so the decimal
            // step of 10000 becomes a 0x10000 step. Each entry reads 0x4000 = 16384 bytes, and the
            // last, at 0x37070000, ends at 0x37073FFF.
            for (int i = 0; i < 8; i++)
            {
                lstAddr.Add(new Tuple<string, string, int>(
                    string.Format("{0}.bin", 3700 + i),
                    (37000000 + i * 10000).ToString(),
                    0x4000));
            }


            // "33000000" parses as hex to 0x33000000 (855638016, still below int.MaxValue); 0x1000
            // = 4096 bytes are saved as 3300.bin.
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 3300), 33000000.ToString(), 0x1000));
            // This entry and the next two each read 0xA00 = 2560 bytes from 0x21000000, 0x22000000
            // and 0x23000000 into 2100.bin, 2200.bin and 2300.bin.
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 2100), 21000000.ToString(), 0xA00));
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 2200), 22000000.ToString(), 0xA00));
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 2300), 23000000.ToString(), 0xA00));
            // 0x3000200 plus 0x400 bytes ends at 0x30005FF, a slice inside the 8192-byte span that
            // ReadParameters300 saves, stored separately as 3000200.bin.
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 3000200), 3000200.ToString(), 0x400));
            // The file name here is the full "37200000.bin"; 0x6000 = 24576 bytes are read from
            // 0x37200000.
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 37200000), 37200000.ToString(), 0x6000));
            // 0x3004000 lies past the end of the 300.bin span at 0x3001FFF; 0x1000 bytes go to
            // 3004000.bin.
            lstAddr.Add(new Tuple<string, string, int>(string.Format("{0}.bin", 3004000), 3004000.ToString(), 0x1000));

            for (int i = 0; i < lstAddr.Count; i++)
            {
                var item = lstAddr[i];
                try
                {
                    string path = filesPath + "\\" + item.Item1;
                    // The indexes are parsed again for each entry, so text that does not parse
                    // makes every one of the sixteen entries fail and logs sixteen times.
                    int outputNum = int.Parse(outputIndex);
                    int cardId = int.Parse(cardIndex);
                    // Base 16 is required because the address strings are written as hex digits
                    // without a prefix; parsing them as decimal would give different addresses.
                    int addr = Convert.ToInt32(item.Item2, 16);
                    int length = item.Item3;
                    SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                    string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                    // Each entry overwrites its own file; the tuple names differ from the file
                    // names used by the single-region readers.
                    File.WriteAllBytes(path, Convert.FromBase64String(base64));
                }
                catch (Exception ex)
                {
                    // The log caption is shared by every entry, so the message does not tell which
                    // table entry failed.
                    LogHelper.WriteLog("SelfTestOperate.ReadParametersOther", ex, ErrLevel.NestedException);
                }
            }
        }
        /// <summary>
        /// 清除厂测参数
        /// </summary>
        public bool ClearPrimaryInfo(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast=false,int subcardid= -1,bool isSingleBoard = true)
        {
            // && stops at the first false, so a failed clear skips every later region and leaves
            // earlier ones already overwritten; nothing is restored. The result is true only if
            // all sixteen WriteV1 calls return true. Regions are cleared in a fixed order, with
            // 1B00 before 1C00, the reverse of the read order.
            return ClearParameters200(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters300(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters400(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters500(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters600(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParametersE00(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParametersF00(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters1000(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters1B00(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters1C00(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters1D00(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters3700(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters2100(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters2200(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters2300(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard) &&
                   ClearParameters3300(ip, type, outputIndex, cardIndex, isBoardcast, subcardid, isSingleBoard);
        }

        /// <summary>
        /// Overwrites 2048 bytes from 0x2000000, the same span that ReadParameters200 saves; type
        /// is accepted but not read.
        /// </summary>
        private bool ClearParameters200(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                // Parse failures fall into the catch, so the method returns false and the && chain
                // in ClearPrimaryInfo stops here.
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("2000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(2048);
                // The sub-card argument passed here is -1, but SubCardId is always reassigned just
                // below, so that value never reaches WriteV1.
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer,-1, isBoardcast, 0);
                // & on two bools gives the same truth value as &&, with both sides evaluated. Only
                // a broadcast to a non-single board targets sub-card 255; for example,
                // isSingleBoard = false and isBoardcast = true gives 255, while isSingleBoard =
                // true and isBoardcast = true keeps subcardid.
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                // WriteV1 reports success as a bool; a false result is returned as is, without an
                // exception.
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                // {0:x8} prints the address as eight lowercase hex digits, so 0x2000000 logs as
                // 02000000. "Val:FF" is fixed text in the format string, not read from the buffer.
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                // Any exception, whether from parsing, buffer creation or the write, becomes a
                // logged false, which ends the clear chain.
                LogHelper.WriteLog("SelfTestOperate.ClearParameters200", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same flow as ClearParameters200, for 8192 bytes from 0x3000000, matching the span read
        /// into 300.bin.
        /// </summary>
        private bool ClearParameters300(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("3000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(8192);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                // Same sub-card rule as ClearParameters200: 255 only for a broadcast with
                // isSingleBoard false.
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters300", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same flow as ClearParameters200, for 65536 bytes from 0x4000000, matching 400.bin.
        /// </summary>
        private bool ClearParameters400(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("4000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(65536);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters400", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same flow as ClearParameters200, for 3072 bytes from 0x5000000, matching 500.bin.
        /// </summary>
        private bool ClearParameters500(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("5000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(3072);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters500", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same flow as ClearParameters200, for 1024 bytes from 0x6000000; this span also contains
        /// the 0x6000200 slice read into 6000200.bin.
        /// </summary>
        private bool ClearParameters600(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("6000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(1024);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters600", ex, ErrLevel.NestedException);
                return false;
            }

        }

        /// <summary>
        /// Same flow as ClearParameters200, for 512 bytes from 0xE000000, matching e00.bin.
        /// </summary>
        private bool ClearParametersE00(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("e000000", 16);
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(512);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParametersE00", ex, ErrLevel.NestedException);
                return false;
            }

        }

        /// <summary>
        /// Same flow as ClearParameters200, for 2048 bytes from 0xF000000, matching f00.bin.
        /// </summary>
        private bool ClearParametersF00(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("f000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(2048);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParametersF00", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same flow as ClearParameters200, for 4096 bytes from 0x10000000, matching 1000.bin.
        /// </summary>
        private bool ClearParameters1000(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("10000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(4096);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters1000", ex, ErrLevel.NestedException);
                return false;
            }

        }
        /// <summary>
        /// Same flow as ClearParameters200, for 512 bytes from 0x1C000000; the chain reaches it
        /// after ClearParameters1B00.
        /// </summary>
        private bool ClearParameters1C00(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("1c000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(512);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters1C00", ex, ErrLevel.NestedException);
                return false;
            }

        }

        /// <summary>
        /// Same flow as ClearParameters200, for 2048 bytes from 0x1B000000, matching 1b00.bin.
        /// </summary>
        private bool ClearParameters1B00(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("1b000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(2048);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters1B00", ex, ErrLevel.NestedException);
                return false;
            }

        }

        /// <summary>
        /// Same flow as ClearParameters200, for 65536 bytes from 0x1D000000, matching 1d00.bin.
        /// </summary>
        private bool ClearParameters1D00(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("1d000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(65536);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters1D00", ex, ErrLevel.NestedException);
                return false;
            }
        }
        /// <summary>
        /// Writes one 0x80000 = 524288-byte buffer from 0x37000000, reaching 0x3707FFFF. That
        /// covers all eight regions read as 3700.bin to 3707.bin, the last ending at 0x37073FFF,
        /// but not the region at 0x37200000.
        /// </summary>
        private bool ClearParameters3700(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("37000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(0x80000);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters3700", ex, ErrLevel.NestedException);
                return false;
            }
        }
        /// <summary>
        /// Writes 512 = 0x200 bytes from 0x21000000. ReadParametersOther reads 0xA00 bytes from the
        /// same start, so the bytes from 0x21000200 onward in 2100.bin lie outside this write.
        /// </summary>
        private bool ClearParameters2100(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("21000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(512);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters2100", ex, ErrLevel.NestedException);
                return false;
            }
        }
        /// <summary>
        /// Same shape as ClearParameters2100, for 512 bytes from 0x22000000, against the 0xA00
        /// bytes read into 2200.bin.
        /// </summary>
        private bool ClearParameters2200(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("22000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(512);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters2200", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same shape as ClearParameters2100, for 512 bytes from 0x23000000, against the 0xA00
        /// bytes read into 2300.bin.
        /// </summary>
        private bool ClearParameters2300(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("23000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(512);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters2300", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Last step of the clear chain, so it runs only if all fifteen earlier writes succeeded.
        /// </summary>
        private bool ClearParameters3300(string ip, int type, string outputIndex, string cardIndex, bool isBoardcast = false, int subcardid = -1, bool isSingleBoard = true)
        {
            try
            {
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("33000000", 16);
                //初始化为1
                byte[] buffer = XxControllerHelper.MakeClearPrimaryData(0x600000);
                SelfTestWriteRequestV1 req = new SelfTestWriteRequestV1(outputNum, cardId, (uint)addr, buffer, -1, isBoardcast, 0);
                if (!isSingleBoard & isBoardcast)
                {
                    req.SubCardId = 255;
                }
                else
                {
                    req.SubCardId = subcardid;
                }
                bool succ = XxControllerSelfTestToolController.Instance.WriteV1(ip, req, 30000);
                LogHelper.WriteLog("DeleteKeysOnMX", string.Format("Addr:{0:x8},Length:{1},Val:FF,Result:{2}", addr, buffer.Length, succ));
                return succ;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelfTestOperate.ClearParameters3300", ex, ErrLevel.NestedException);
                return false;
            }
        }

        /// <summary>
        /// Same read flow as ReadParameters200, for 1024 bytes from 0x2000800, saved as
        /// 02000800.bin with a leading zero in the name.
        /// </summary>
        private void ReadParameters2000800(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\02000800.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("2000800", 16);
                int length = 1024;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                // Unlike the readers above, this logs a MsgInfo whose content joins a fixed prefix
                // with ex.Message, instead of passing the exception object to WriteLog.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SelfTestOperate",
                    Content = "读取02000800异常:" + ex.Message,
                    ErrLevel = Common.Log.ErrLevel.NestedException
                });
            }

        }
        /// <summary>
        /// Reads 0x5400 = 21504 bytes from 0x37200000 into 3720.bin. ReadParametersOther reads
        /// 0x6000 bytes from the same start into 37200000.bin, so the two files differ in name and
        /// length.
        /// </summary>
        private void ReadParameters3720(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\3720.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("37200000", 16);
                int length = 0x5400;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                // Logs in the same MsgInfo style as ReadParameters2000800, with the address text
                // inside the message.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SelfTestOperate",
                    Content = "读取37200000异常: " + ex.Message,
                    ErrLevel = Common.Log.ErrLevel.NestedException
                });
            }

        }
        /// <summary>
        /// Last reader in ReadPrimaryInfo: 0x1000 = 4096 bytes from 0x2A000000 (704643072), saved
        /// as 2a00.bin.
        /// </summary>
        private void ReadParameters2a00(string ip, string filesPath, int type, string outputIndex, string cardIndex, int subCardId = -1)
        {
            try
            {
                string path = filesPath + "\\2a00.bin";
                int outputNum = int.Parse(outputIndex);
                int cardId = int.Parse(cardIndex);
                int addr = Convert.ToInt32("2a000000", 16);
                int length = 0x1000;
                SelfTestReadRequestV1 req = new SelfTestReadRequestV1(outputNum, cardId, (uint)addr, length, 0, subCardId);
                string base64 = XxControllerSelfTestToolController.Instance.GetV1(ip, req, 150000);
                File.WriteAllBytes(path, Convert.FromBase64String(base64));
            }
            catch (Exception ex)
            {
                // A failure here is logged like the other MsgInfo readers and does not affect
                // files already written by earlier readers.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SelfTestOperate",
                    Content = "读取2a000000异常: " + ex.Message,
                    ErrLevel = Common.Log.ErrLevel.NestedException
                });
            }

        }
    }
}
