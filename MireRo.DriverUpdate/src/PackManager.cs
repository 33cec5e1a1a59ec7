/*
 * Decodes a stream of received bytes through three nested frame layers, and packs commands the
 * reverse way. UnpackAll appends input to a TCP buffer and resyncs on 0x0A. Each TCP frame with
 * function 0x02 passes its data into a DPA buffer that resyncs on 0x0B. UnpackDpa then sends each
 * DPA frame by function either straight to ChannelDataEvent or into a PCT, PCO or PFI buffer,
 * whose packets become events through the code dictionaries. Every buffer keeps leftover bytes
 * between calls, so a partial frame waits for later input, and each buffer is capped at 3 KiB.
 * Pack runs PackData, PackType, AddPacketDpa and AddPacketTcp in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MireRo.ServerUtil.Enumeradores;
using static MireRo.Driver.EnumPack;
using MireRo.DriverUpdate.PackUnpack;

namespace MireRo.DriverUpdate
{
    public class PackManager : Packet
    {
        /// <summary>
        /// 3 * 1024 = 3072 bytes, the cap CopyArray applies to every receive buffer.
        /// </summary>
        private const int MaxTempBufferSize = 3 * 1024;
        private const int MaxReceiveBufferSize = 3 * 1024;

        #region Delegates

        public delegate MGRequestCommands ControlDelegate(MGRequestCommands req, IEnumerable<byte> list);
        public delegate void DataDelegate(MGRequestCommands req, IEnumerable<byte> list);
        public delegate void ChannelDataDelegate(IEnumerable<byte> list);

        /// <summary>
        /// Raised for PCO packets found in ConfigCodeDictionary. ControlDataEvent serves PCT,
        /// FirmwareDataEvent serves PFI, and ChannelDataEvent serves DPA function 0x00.
        /// </summary>
        public event DataDelegate ControlDataEvent;
        public event DataDelegate ConfigDataEvent;
        public event DataDelegate FirmwareDataEvent;
        public event ChannelDataDelegate ChannelDataEvent;

        #endregion

        #region Variable
        // Buffers used to read packets - each type has a buffer
        private List<byte> _bufferTcp = new List<byte>();
        /// <summary>
        /// Each buffer holds unparsed bytes until a complete, checksum-valid frame can be cut from
        /// its front.
        /// </summary>
        private List<byte> _bufferDpa = new List<byte>();
        private List<byte> _bufferPct = new List<byte>();
        private List<byte> _bufferPco = new List<byte>();
        private List<byte> _bufferPfi = new List<byte>();

        // Pack/Unpack struct - each type has a buffer
        PCTStruct _pctStruct = new PCTStruct();
        PCOStruct _pcoStruct = new PCOStruct();
        PFIStruct _pfiStruct = new PFIStruct();
        PDBStruct _pdbStruct = new PDBStruct();

        // Counters for packet errors
        public int _DiscardedBytesTCP = 0;
        public int _DiscardedBytesDPA = 0;

        private DateTime _lastPoolDate;
        #endregion Variable

        #region Events Functions

        /// <summary>
        /// Drops every partial frame held in the five buffers. The discard counters and event
        /// subscribers stay as they are.
        /// </summary>
        public void ClearBuffers()
        {
            lock (this)
            {
                _bufferTcp.Clear();
                _bufferDpa.Clear();
                _bufferPct.Clear();
                _bufferPco.Clear();
                _bufferPfi.Clear();
            }
        }

        #endregion Events Functions

        /// <summary>
        /// Copies the event subscribers of pack, so the new instance calls the same handlers.
        /// Buffers and counters start empty.
        /// </summary>
        public PackManager(PackManager pack = null)
        {
            if (pack != null)
            {
                if (pack.ControlDataEvent != null) ControlDataEvent += pack.ControlDataEvent;
                if (pack.ConfigDataEvent != null) ConfigDataEvent += pack.ConfigDataEvent;
                if (pack.FirmwareDataEvent != null) FirmwareDataEvent += pack.FirmwareDataEvent;
                if (pack.ChannelDataEvent != null) ChannelDataEvent += pack.ChannelDataEvent;
            } 
        }

        // Organize all types of packet into theirs buffer
        private int UnpackDpa(DPAStruct dpa)
        {
            // Holds the byte count consumed by the latest successful Deserialize, which is then
            // cut from the buffer.
            int opt = 0;

            // Only DPA frames that begin with 0x0B are handled. Every path returns 0.
            if (dpa.StartCode == 0x0B)
            {
                List<byte> elementList = dpa.Data.ToList();
                DataPacket data = new DataPacket();
                
                // This functions call upper layers
                switch (dpa.Function)
                {
                    // Channel data is passed on whole, with no buffering. Any exception from a
                    // handler is swallowed.
                    case 0x00: // Channel
                        // Clean this information
                        try
                        {
                            ChannelDataEvent?.Invoke(elementList.ToArray());
                        }
                        catch (Exception)
                        { }
                       
                        elementList.Clear();
                        break;

                    // Bytes are added to _bufferPct and packets are cut from its front until
                    // Deserialize returns -1. The bytes left over wait for the next PCT frame.
                    // Example: a header with length 0 followed by 3 stray bytes returns 6, the 6
                    // bytes are removed, and the 3 bytes stay because fewer than 6 bytes cannot
                    // parse.
                    case 0x01: // PCT
                        CopyArray(elementList, ref _bufferPct, MaxTempBufferSize);
                        PCTStruct _pctStruct = new PCTStruct();

                        while (_bufferPct.Any() && ((opt = _pctStruct.Deserialize(_bufferPct.ToArray())) != -1))
                        {
                            // When the function code is not in the dictionary, data.Command keeps
                            // any earlier value and no event is raised.
                            if (ControlCodeDictionary.ContainsKey(_pctStruct.Function))
                                data.Command = ControlCodeDictionary[_pctStruct.Function];
                            data.Type = PacketType.PCT;
                            data.Data = _pctStruct.Data;
                            data.Length = _pctStruct.DataLenght;
                            data.Id = _pctStruct.Function;
                            try
                            {
                                if (ControlCodeDictionary.ContainsKey(_pctStruct.Function))
                                    ControlDataEvent?.Invoke(data.Command, data.Data);
                            }
                            catch (Exception)
                            { }

                            // The count check keeps RemoveRange from being asked for more bytes
                            // than the buffer holds.
                            if (_bufferPct != null && _bufferPct.Count >= opt) _bufferPct.RemoveRange(0, opt); // Couting Index (opt + 1)
                        }
                        break;

                    // Same loop as PCT, but through _bufferPco, ConfigCodeDictionary and
                    // ConfigDataEvent.
                    case 0x02: // PCO
                        CopyArray(elementList, ref _bufferPco, MaxTempBufferSize);
                        PCOStruct _pcoStruct = new PCOStruct();

                        while (_bufferPco.Any() && ((opt = _pcoStruct.Deserialize(_bufferPco.ToArray())) != -1)) // Couting Index
                        {
                            if (ConfigCodeDictionary.ContainsKey(_pcoStruct.Function))
                                data.Command = ConfigCodeDictionary[_pcoStruct.Function];
                            data.Type = PacketType.PCO;
                            data.Data = _pcoStruct.Data;
                            data.Length = _pcoStruct.DataLenght;
                            data.Id = _pcoStruct.Function;
                            try
                            {
                                if (ConfigCodeDictionary.ContainsKey(_pcoStruct.Function))
                                    ConfigDataEvent?.Invoke(data.Command, data.Data);
                            }
                            catch (Exception)
                            { }

                            if (_bufferPco != null && _bufferPco.Count >= opt)  _bufferPco.RemoveRange(0, opt);;
                        }
                        break;

                    // Same loop as PCT, but through _bufferPfi, FirmwareCodeDictionary and
                    // FirmwareDataEvent.
                    case 0x03: // PFI
                        CopyArray(elementList, ref _bufferPfi, MaxTempBufferSize);
                        PFIStruct _pfiStruct = new PFIStruct();

                        while (_bufferPfi.Any() && ((opt = _pfiStruct.Deserialize(_bufferPfi.ToArray())) != -1))
                        {
                            if (FirmwareCodeDictionary.ContainsKey(_pfiStruct.Function))
                                data.Command = FirmwareCodeDictionary[_pfiStruct.Function];
                            data.Type = PacketType.PFI;
                            data.Data = _pfiStruct.Data;
                            data.Length = _pfiStruct.DataLenght;
                            data.Id = _pfiStruct.Function;
                            try
                            {
                                if (FirmwareCodeDictionary.ContainsKey(_pfiStruct.Function))
                                    FirmwareDataEvent?.Invoke(data.Command, data.Data);
                            }
                            catch (Exception)
                            { }

                            if (_bufferPfi != null && _bufferPfi.Count >= opt) _bufferPfi.RemoveRange(0, opt);
                        }
                        break;

                    // Any other DPA function is dropped without being buffered.
                    default:
                        return 0;
                }
            }
            return 0;
        }

        // Each type of command has it's own treatment
        private int UnpackData(byte[] array, PacketType tp)
        {
            int opt = 0;
            List<byte> temp = array.ToList();

            while (temp.Any())
            {
                // This instance is itself a Packet, so Deserialize fills its own Function and Data
                // fields, which the cases below read through base.
                var index = Deserialize(temp.ToArray());
                temp.RemoveRange(0, index);
                // A value above 1 means a header of at least 6 bytes was parsed.
                if (index > 1)
                {
                    // The temporary manager shares the event subscribers. Its Deserialize
                    // re-parses the payload as a nested packet, and a -1 result ends the whole
                    // call with -1.
                    PackManager _packObj = new PackManager(this);
                    DataPacket _dataPacket = new DataPacket();

                    switch (tp)
                    {
                        case PacketType.CHN:

                            // Check if data is valid
                            if (_packObj.Deserialize(Data) == -1)
                            {
                                return -1;
                            }

                            _dataPacket.Type = PacketType.CHN;

                            _dataPacket.Data = base.Data;
                            _dataPacket.Length = base.DataLenght;
                            ChannelDataEvent?.Invoke(_packObj.Data);

                            break;

                        case PacketType.PCT:
                            if (ControlCodeDictionary.ContainsKey(_packObj.Function))
                                _dataPacket.Command = ControlCodeDictionary[_packObj.Function];
                            _dataPacket.Type = PacketType.PCT;
                            _dataPacket.Data = base.Data;
                            _dataPacket.Length = base.DataLenght;
                            _dataPacket.Id = base.Function;
                            ControlDataEvent?.Invoke(_dataPacket.Command, _dataPacket.Data);
                            break;

                        case PacketType.PCO:

                            // Check if data is valid
                            if (_packObj.Deserialize(Data) == -1)
                            {
                                return -1;
                            }


                            if (ConfigCodeDictionary.ContainsKey(Function))
                                _dataPacket.Command = ConfigCodeDictionary[Function];
                            _dataPacket.Type = PacketType.PCO;
                            _dataPacket.Data = Data;
                            _dataPacket.Length = DataLenght;
                            _dataPacket.Id = Function;
                            ConfigDataEvent?.Invoke(_dataPacket.Command, _dataPacket.Data);

                            break;

                        case PacketType.PFI:

                            // Check if data is valid
                            if (_packObj.Deserialize(Data) == -1)
                            {
                                return -1;
                            }
                            if (FirmwareCodeDictionary.ContainsKey(_packObj.Function))
                                _dataPacket.Command = FirmwareCodeDictionary[_packObj.Function];
                            _dataPacket.Type = PacketType.PFI;
                            _dataPacket.Data = Data;
                            _dataPacket.Length = DataLenght;
                            _dataPacket.Id = Function;

                            FirmwareDataEvent?.Invoke(_dataPacket.Command, _dataPacket.Data);
                            break;

                        // PDG fills a DataPacket but raises no event.
                        case PacketType.PDG:

                            // Check if data is valid
                            if (_packObj.Deserialize(Data) == -1)
                            {
                                return -1;
                            }

                            _dataPacket.Type = PacketType.PDG;

                            _dataPacket.Data = _packObj.Data;
                            _dataPacket.Length = _packObj.DataLenght;
                            _dataPacket.Id = _packObj.Function;
                            break;
                    }
                }
            }
            return 0;
        }

        // Receive a byte array and organize based on acceptance criteria (packet length and check sum), discard what doesn't fit into any.
        public void UnpackAll(byte[] array, string ip = null)
        {
            try
            {
                // Input is appended, and if the buffer passes 3072 bytes its oldest bytes are
                // dropped.
                CopyArray(array, ref _bufferTcp, MaxTempBufferSize);

                while (_bufferTcp.Any())
                {
                    // Resync: bytes before a 0x0A are dropped one at a time and counted. For
                    // example, input starting FF FF 0A adds 2 to _DiscardedBytesTCP.
                    if (_bufferTcp[0] != 0x0A)
                    {
                        _bufferTcp.RemoveAt(0);
                        _DiscardedBytesTCP++;
                    }
                    else
                    {
                        TCPStruct _tcpStruct = new TCPStruct();
                        // The frame is parsed from the buffer start. A result of -1 leaves the
                        // buffer unchanged for the next call.
                        var opt = _tcpStruct.Deserialize(_bufferTcp.ToArray());
                        if (opt == -1)
                        {
                            // Wait next bytes, then try again
                            break;
                        }

                        // Exactly the parsed frame length is removed, so the next frame is now at
                        // index 0.
                        _bufferTcp.RemoveRange(0, opt);

                        // Only function 0x02 frames carry DPA data. Frames with any other function
                        // are consumed and dropped.
                        if (_tcpStruct.Function == 0x02)
                        {
                            CopyArray(_tcpStruct.Data, ref _bufferDpa, MaxTempBufferSize);
                            while (_bufferDpa.Any())
                            {
                                // The same resync as the TCP layer, using 0x0B and
                                // _DiscardedBytesDPA.
                                if (_bufferDpa[0] == 0x0B)
                                {
                                    DPAStruct _dpaStruct = new DPAStruct();
                                    var i = _dpaStruct.Deserialize(_bufferDpa.ToArray());
                                    if (i == -1)
                                    {
                                        // Wait next bytes, then try again
                                        break;
                                    }
                                    _bufferDpa.RemoveRange(0, i);

                                    // The return value is ignored.
                                    UnpackDpa(_dpaStruct);
                                }
                                else
                                {
                                    _bufferDpa.RemoveAt(0);
                                    _DiscardedBytesDPA++;
                                }
                            }
                        }
                    }
                }
            }
           
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Keeps the newest max_count bytes. Example: a 3000-byte buffer plus 100 new bytes gives
        /// 3100, so the first 28 bytes are removed.
        /// </summary>
        public void CopyArray(IEnumerable<byte> array, ref List<byte> buffer, int max_count)
        {
            // Add data to array of temporary data
            buffer.AddRange(array);

            // If I have too many data, remove from last packet, first packets don't have content
            if (buffer.Count > max_count)
            {
                int opt = buffer.Count - max_count;
                buffer.RemoveRange(0, opt);
            }

        }

        /// <summary>
        /// Pack data to specific buffer (PCT, PCO or PFI), Type of all commands are sent to build a custom packet
        /// </summary>
        /// <param name="req"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public DataPacket PackData(MGRequestCommands req, IEnumerable<byte> list = null)
        {
            // The command is looked up in the config, control and firmware dictionaries in that
            // order, and the first match sets Type and Id. With no match, both keep their
            // defaults.
            DataPacket data = new DataPacket();
            // A null list becomes an empty array, so the check below always passes and Data is
            // never left null here.
            byte [] _list = list != null ? list.ToArray() : new byte[0] ;

            data.Command = req;
            // Configuration
            if (ConfigCodeDictionary.ContainsValue(req))
            {
                data.Type = PacketType.PCO;
                // ContainsValue has just confirmed a match, so GetCommand cannot return -1 here.
                data.Id = (byte)GetCommand(req, ConfigCodeDictionary);
            }
            // Control
            else if (ControlCodeDictionary.ContainsValue(req))
            {
                data.Type = PacketType.PCT;
                data.Id = (byte)GetCommand(req, ControlCodeDictionary);
            }
            // Firmware
            else if (FirmwareCodeDictionary.ContainsValue(req))
            {
                data.Type = PacketType.PFI;
                data.Id = (byte)GetCommand(req, FirmwareCodeDictionary);
            }
               
            if (_list != null)
            {
                data.Length = (short)_list.Count();
                data.Data = _list.ToArray(); ;
            }

            return data;
        }

        /// <summary>
        /// Packed a single packet to be send to device
        /// </summary>
        /// <param name="req"> Function of packet </param>
        /// <param name="list"> Data array of packet</param>
        /// <returns></returns>
        public TCPStruct Pack(MGRequestCommands req, IEnumerable<byte> list = null)
        {
            // Wraps one command in three layers: an inner PCO/PCT/PFI packet, then a DPA frame,
            // then a TCP frame. Example: a PCO command with 4 data bytes serialises to an inner
            // packet of 6+4+1 = 11 bytes.
            DataPacket data = PackData(req, list);
            Packet packet = PackType(data);
            DPAStruct dpa = AddPacketDpa(packet);
            TCPStruct tcp = AddPacketTcp(dpa);
            return tcp;
        }

        /// <summary>
        /// Packed data for CMD type and ID, prepared 
        /// </summary>
        /// <param name="data"> Data packet containing request, data type, ID, data array (optional) </param>
        /// <returns></returns>
        public Packet PackType(DataPacket data)
        {
            // Each packet kind gets start code 0x0C and version 0. PCOStruct ignores the StartCode
            // assignment and reports 0x0C anyway.
            Packet packet;

            switch (data.Type)
            {
                case PacketType.PCO:
                    packet = new PCOStruct();
                    packet.Function = data.Id;
                    packet.Data = data.Data;
                    packet.StartCode = 0x0C;
                    packet.Version = 0x00;

                    return packet;

                case PacketType.PCT:
                    packet = new PCTStruct();
                    packet.Function = data.Id;
                    packet.Data = data.Data;
                    packet.StartCode = 0x0C;
                    packet.Version = 0x00;

                    return packet;

                case PacketType.PFI:
                    packet = new PFIStruct();
                    packet.Function = data.Id;
                    packet.Data = data.Data;
                    packet.StartCode = 0x0C;
                    packet.Version = 0x00;
                    return packet;

                default:
                    return null;
            }
        }

        /// <summary>
        /// The DPA function is set to 0x81, 0x82 or 0x83 by inner packet kind, while received DPA
        /// frames are matched on 0x00 to 0x03. The serialised packet is appended after any data
        /// already in dpaStr, so passing the same dpaStr again puts several packets in one frame.
        /// Example: 11 existing bytes plus a 6-byte packet gives 17.
        /// </summary>
        public DPAStruct AddPacketDpa(Packet data, DPAStruct dpaStr = null )
        {
            DPAStruct dpa = dpaStr ?? new DPAStruct() ;

            if (data is PCTStruct)
                dpa.Function = 0x81;
            if (data is PCOStruct)
                dpa.Function = 0x82;
            if (data is PFIStruct)
                dpa.Function = 0x83;

            // ContentLength equals the length Serialize returns: data + 6, plus 1 when there is
            // data.
            byte[] array = new byte[dpa.DataLenght + data.ContentLength];
            Array.ConstrainedCopy(dpa.Data, 0, array, 0, dpa.DataLenght);
            Array.ConstrainedCopy(data.Serialize(), 0, array, dpa.DataLenght, data.ContentLength);
            dpa.Data = array;
            return dpa;
        }

        /// <summary>
        /// Sets version 0 and function 0x82, while received frames are matched on 0x02. The
        /// serialised DPA frame is appended after any data already in tcpStr.
        /// </summary>
        public TCPStruct AddPacketTcp(DPAStruct dpa, TCPStruct tcpStr = null)
        {
            TCPStruct tcp = tcpStr ?? new TCPStruct();
            tcp.Version = 0x00;
            tcp.Function = 0x82;
            byte[] array = new byte[tcp.DataLenght + dpa.ContentLength];
            Array.ConstrainedCopy(tcp.Data, 0, array, 0, tcp.DataLenght);
            Array.ConstrainedCopy(dpa.Serialize(), 0, array, tcp.DataLenght, dpa.ContentLength);
            tcp.Data = array;
            return tcp;
        }

        /// <summary>
        /// Returns the first key whose value equals req. If several keys map to req, enumeration
        /// order decides which one. With no match, First throws and -1 is returned.
        /// </summary>
        public int GetCommand(MGRequestCommands req, Dictionary<byte, MGRequestCommands> dic)
        {
            try
            {
                return dic.First(t => (t.Value == req)).Key;
            }
            catch (Exception)
            {
                return -1;
            }
            
        }
    }
}
