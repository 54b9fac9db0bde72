namespace MLCEditor {
    /// <summary>
    /// A label reference and its row. An unset entry has an empty IP_Index and Line -1, which is
    /// not a valid row.
    /// </summary>
    class  UsedLabel 
    {
        string strLabelIndex;//label number
        int iLine;//row the label belongs to
        public UsedLabel()
        {
            strLabelIndex = string.Empty;
            iLine = -1;
        }
        /// <summary>
        /// label number
        /// </summary>
        public string IP_Index
        {
            get { return strLabelIndex;}
            set{ strLabelIndex = value; }
        }
        /// <summary>
        /// row
        /// </summary>
        public int Line
        {
            get{ return iLine;}
            set{ iLine = value;}
        }
    }
}
