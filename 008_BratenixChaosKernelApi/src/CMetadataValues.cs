/*
 * Holds a list of strings behind the IMetadataValues interface, with add, remove and index members
 * inherited from Collection<string>.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(false)]
    public class CMetadataValues : Collection<string>, IMetadataValues
    {
         public CMetadataValues()
         {
            throw new NotImplementedException();
         }

        public bool IsEqualTo(IMetadataValues Other)
        {
            throw new NotImplementedException();
        }
    }
}
