/*
 * Two plain data holders for printing. PrintItem carries one printed line (name, price, quantity,
 * room number, unit), and PrintDevice identifies a printer by IP and name. Properties only store
 * values, with strings defaulting to null and numbers to zero.
 */
namespace BCA01.Models
{
    public class PrintItem
    {
        #region - 資料屬性 -

        private string _name    = null;
        public string name      { get => this._name; set => this._name = value; }

        private double _price   = 0;
        public double price     { get => this._price; set => this._price = value; }

        private double _num     = 0;
        public double num       { get => this._num; set => this._num = value; }

        private string _roomNo  = null;
        public string roomNo    { get => this._roomNo; set => this._roomNo = value; }

        private string _unit    = null;
        public string unit      { get => this._unit; set => this._unit = value; }

        #endregion
    }

    public class PrintDevice
    {
        #region - 資料屬性 -

        private string _ip = null;
        public string ip { get => this._ip; set => this._ip = value; }

        private string _name = null;
        public string name { get => this._name; set => this._name = value; }

        #endregion
    }
}
