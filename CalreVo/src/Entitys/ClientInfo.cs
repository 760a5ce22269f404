/*
 * One connected client in the Home screen's grid: its address, port and the time it connected.
 */
namespace CalreVo.Entitys
{
    class ClientInfo
    {
        public string IP { get; set; }

        public ushort Port { get; set; }

        public string Time { get; set; }
    }
}
