/*
 * One recorded edit for the undo history. OperationMode names the kind of edit, and the other
 * fields hold the data that kind needs. The undo classes shown read a field, apply it to the view
 * or item, and write the replaced value back into the same field, so one record serves both
 * directions.
 */
namespace TimeAxisControl.OperationHistory
{
    /// <summary>
    /// The numbers are given explicitly, so adding a mode does not shift the values of existing
    /// ones.
    /// </summary>
    public enum OperationMode
    {
        Add = 0,
        Delete = 1,
        Move = 2,
        Tensile = 3,
        TramsitionChange = 4,
        TimeProportionChange = 5,
        Split = 6,
    }

    public class OperationInfo
    {
        private OperationMode _operationMode;
        private TimeAxisViewItem _operationItem;
        private int _operationIndex;
        private long _operationTimeProportion;
        private TramsitionData _operationTramsition;

        /// <summary>
        /// Bounds used by the tensile undo. After each exchange they hold the item's previous left
        /// and width.
        /// </summary>
        private int _tensileLeft;
        private int _tensileWidth;

        /// <summary>
        /// Plain integer with no use shown here; only the mode says how to read it.
        /// </summary>
        private int _moveInfo;

        private TimeAxisViewItem _splitItemNew;
        private object _itemSetInfo;
        public OperationMode OperationMode
        {
            get { return _operationMode; }
            set { _operationMode = value; }
        }
        public TimeAxisViewItem OperationItem
        {
            get { return _operationItem; }
            set { _operationItem = value; }
        }
        public int OperationIndex
        {
            get { return _operationIndex; }
            set { _operationIndex = value; }
        }
        public long OperationTimeProportion
        {
            get { return _operationTimeProportion; }
            set { _operationTimeProportion = value; }
        }
        public TramsitionData OperationTramsition
        {
            get { return _operationTramsition; }
            set { _operationTramsition = value; }
        }
        public int TensileLeft
        {
            get { return _tensileLeft; }
            set { _tensileLeft = value; }
        }
        public int TensileWidth
        {
            get { return _tensileWidth; }
            set { _tensileWidth = value; }
        }
        public int MoveInfo
        {
            get { return _moveInfo; }
            set { _moveInfo = value; }
        }
        public TimeAxisViewItem SplitItemNew
        {
            get { return _splitItemNew; }
            set { _splitItemNew = value; }
        }
        public object ItemSetInfo
        {
            get { return _itemSetInfo; }
            set { _itemSetInfo = value; }
        }

    }
}
