/*
 * Maps one row of the SQLite table "papers": a subject, a year, and address strings for each paper
 * and its solution.
 */
using SQLite;

namespace Olevel_necta_exams
{
    [Table("papers")]
    public class Database
    {
        /// <summary>
        /// AutoIncrement lets SQLite assign this key when the row is inserted, so callers need not
        /// set it.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("id")]
        public int id { get; set; }
        [Column("subject")]
        public string subject { get; set; }
        [Column("paperYear")]
        public string paperYear { get; set; }
        [Column("paperAddress")]
        public string paperAddress { get; set; }
        [Column("solnAddress")]
        public string solnAddress { get; set; }
        [Column("paper2rAddress")]
        public string paper2rAddress { get; set; }
        [Column("soln2rAddress")]
        public string soln2rAddress { get; set; }
        [Column("paper2aAddress")]
        public string paper2aAddress { get; set; }
        [Column("soln2aAddress")]
        public string soln2aAddress { get; set; }


    }
}
