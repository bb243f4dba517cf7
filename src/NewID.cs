/*
 * Picks unused item IDs by querying the NX PDM search and finding the highest existing value at
 * each position. An ID is the upper-cased header, one letter from letters, and three digits.
 * getNewID works one character at a time. It fixes the next character as one past the highest
 * value found, then searches with that prefix for the following position. It stores the result in
 * index, which getID, getID(int) and getNextID turn back into strings. getNewXaID is independent
 * and builds the next "X" plus letter suffix for an existing ID.
 */
using NXOpen.PDM;
using Session = NXOpen.Session;

namespace CopyBom
{
    class NewID
    {
        static readonly char[] letters = new char[24] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

        private string IDheader;
        private int headerLen;
        /// <summary>
        /// A value of -1 means no search has run yet, and the getters trigger getNewID lazily when
        /// they see it.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// This is the offset from index that getNextID uses next; it is public and reset by reSet.
        /// </summary>
        public int nextind = 0;

        public NewID(string idHeader)
        {
            IDheader = idHeader.ToUpper();
            headerLen = idHeader.Length;
        }

        public void getNewID()
        {
            if (IDheader is null || IDheader == "") return;
            int iA = -1;
            int iB = -1;
            int iC = -1;
            int iD = -1;
            PdmSearch pdmSearch = Session.GetSession().PdmSearchManager.NewPdmSearch();
            SearchResult searchResult;
            searchResult = pdmSearch.Simple(IDheader + "*999");
            string[] results = searchResult.GetResultItemIds();
            foreach (string item in results)
            {
                // Only IDs exactly four characters longer than the header are counted.
                if (item.Length != headerLen + 4) continue;
                char ch = item[headerLen];
                if (char.IsLetter(ch))
                {
                    ch = char.ToUpper(ch);
                    int ind = System.Array.IndexOf(letters, ch);
                    if (ind > iA)
                        iA = ind;
                }
            }
            searchResult.Dispose();
            // The letter is one past the highest found, so if no matches exist iA becomes 0,
            // giving 'A'; if "ABA999" exists for header "AB", the letter becomes 'B'.
            iA++;
            string search = IDheader + letters[iA];
            searchResult = pdmSearch.Simple(search + "*99");
            results = searchResult.GetResultItemIds();
            foreach (string item in results)
            {
                if (item.Length != headerLen + 4) continue;
                char ch = item[headerLen + 1];
                if (char.IsDigit(ch))
                {

                    int ind = ch - '0';
                    if (ind > iB)
                        iB = ind;
                }
            }
            searchResult.Dispose();
            // The search is narrowed to the chosen letter, and the next digit is again one past
            // the highest found, or 0 if none match.
            iB++;
            search += iB;
            searchResult = pdmSearch.Simple(search + "*9");
            results = searchResult.GetResultItemIds();

            foreach (string item in results)
            {
                if (item.Length != headerLen + 4) continue;
                char ch = item[headerLen + 2];
                if (char.IsDigit(ch))
                {

                    int ind = ch - '0';
                    if (ind > iC)
                        iC = ind;
                }

            }
            searchResult.Dispose();
            iC++;
            search += iC;

            searchResult = pdmSearch.Simple(search + "*");
            results = searchResult.GetResultItemIds();
            foreach (string item in results)
            {
                if (item.Length != headerLen + 4) continue;
                char ch = item[headerLen + 3];
                if (char.IsDigit(ch))
                {

                    int ind = ch - '0';
                    if (ind > iD)
                        iD = ind;
                }
            }
            searchResult.Dispose();
            iD++;
            // For example, letter 'B' with digits 0, 0 and 0 gives index 1000.
            index = (iA * 1000) + (iB * 100) + (iC * 10) + iD;
        }

        public string getID()
        {
            if (IDheader is null) return "";
            if (index == -1) getNewID();
            int ind = index % 1000;
            // With index 1000 this returns header + "B000".
            return IDheader + letters[index / 1000] + ind.ToString("D3");
        }

        public string getID(int addNum)
        {
            if (IDheader is null) return "";
            if (index == -1) getNewID();
            int ind = index + addNum;
            // The offset carries into the letter, so index 1998 plus 3 gives 2001, which becomes
            // 'C' + "001".
            int cur = ind % 1000;
            return IDheader + letters[ind / 1000] + cur.ToString("D3");
        }

        public string getNextID()
        {
            if (index == -1) getNewID();
            // nextind is post-incremented, so the first call returns the base ID itself.
            return getID(nextind++);
        }

        public void reSet()
        {
            // index is kept, so numbering restarts at the same base ID rather than searching
            // again.
            nextind = 0;
        }

        public static string getNewXaID(string oldID)
        {
            oldID = oldID.ToUpper();
            // An existing "X" plus letter suffix is stripped so the search covers all variants of
            // the base.
            if (oldID[oldID.Length - 2] == 'X' && oldID[oldID.Length - 1] >= 'A' && oldID[oldID.Length - 1] <= 'Z')
            {
                oldID = oldID.Substring(0, oldID.Length - 2);
            }
            PdmSearch pdmSearch = Session.GetSession().PdmSearchManager.NewPdmSearch();
            SearchResult searchResult = pdmSearch.Simple(oldID + "*");
            string[] results = searchResult.GetResultItemIds();
            searchResult.Dispose();
            // A value of -2 means neither the base nor any suffixed variant matched; -1 means only
            // the bare base exists.
            int ilast = -2;
            if (results.Length == 0)
                return oldID;
            foreach (string item in results)
            {
                if (item.Length == oldID.Length)
                    ilast = -1;
                else if (item.Length == oldID.Length + 2 && (item[item.Length - 2] == 'X' || item[item.Length - 2] == 'x'))
                {
                    char ch = item[item.Length - 1];
                    if (char.IsLetter(ch))
                    {
                        ch = char.ToUpper(ch);
                        int ind = System.Array.IndexOf(letters, ch);
                        if (ind > ilast)
                            ilast = ind;
                    }
                }
            }
            if (ilast == -2) return oldID;
            // If only "P100" exists, this gives "P100XA"; if "P100XA" also exists, it gives
            // "P100XB".
            return oldID + 'X' + letters[ilast + 1];
        }
    }
}
