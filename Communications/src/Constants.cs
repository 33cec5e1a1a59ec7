/*
 * Names that a ticket field's Name may hold in place of the field's key (DynamicCsv.GetFieldName
 * reads the field of that name): each gives the key that the ticket readers look for.
 */
namespace Communications
{
    public class Constants
    {
        public const string TICKET_FIELD_IDENTIFIER = "Identificador";
        public const string TICKET_FIELD_USER_ID = "ID do Usuário";
        public const string TICKET_FIELD_START_DATE_TIME = "Data e Hora Inicial";
        public const string TICKET_FIELD_START_DATE = "Data Inicial";
        public const string TICKET_FIELD_START_TIME = "Hora Inicial";
        public const string TICKET_FIELD_DURATION = "Duração";
        public const string TICKET_FIELD_CALL_TYPE = "Tipo da Ligação";
        public const string TICKET_FIELD_TICKET_TYPE = "Tipo de Bilhete";
        public const string TICKET_FIELD_TRUNK_ID = "ID do Tronco";
        public const string TICKET_FIELD_SOURCE_TRUNK = "Tronco de Origem";
        public const string TICKET_FIELD_TARGET_TRUNK = "Tronco de Destino";
        public const string TICKET_FIELD_SOURCE_IDENTIFIER = "Identificador da Origem";
        public const string TICKET_FIELD_TARGET_IDENTIFIER = "Identificador do Destino";
    }
}
