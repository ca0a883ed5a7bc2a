/*
 * Adds a CrmIds collection to LegalEntity, starting empty; it carries no serialization attributes
 * of its own.
 */
using System.Collections.Generic;

namespace jalneLio.Service.Contracts.Data
{
	public class LegalEntityExtended : LegalEntity
	{
		public LegalEntityExtended()
		{
			CrmIds = new List<string>();
		}

		public ICollection<string> CrmIds { get; set; }
    }
}
