/*
 * Settings holder for a serial line: port, baud rate, data bits, stop bits and parity as text.
 */
namespace Elojegyzes.Models
{
    public class AutomataParam
    {
        public int Port { get; set; }
        public int Baud { get; set; }
        public int DataBits { get; set; }
        public int StopBits { get; set; }
        public string Parity { get; set; }
    }
}
