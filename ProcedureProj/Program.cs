/*
 * Prints every person row, calls Delete on rows whose last name is Smith and sets age 89 on rows
 * named Jones. It then adds a new person with key 3, saves everything through the context and
 * prints the rows again, all inside one TransactionScope. The query object q is enumerated twice,
 * so the second listing runs the query again after SaveChanges. Any exception is caught, and its
 * message and any inner exception message are printed.
 */
using System;
using System.Transactions;
using System.Data.Objects;
using System.Data.SqlClient;
using peopleModel;

namespace ProcedureProj {
    class Program {
        static void Main(string[] args) {
            try {
                // The context is created inside the scope, so its connection enlists in the
                // ambient transaction and the saved changes stay tied to Complete.
                using (var ts = new TransactionScope())
                using (var peopleContext = new peopleEntities()) {
                    Console.WriteLine("Before...");
                    ObjectQuery<person> q = peopleContext.CreateQuery<person>("SELECT VALUE p FROM person AS p");
                    foreach (var rec in q) {
                        Console.WriteLine("{0}\t{1}\t{2}\t{3}", rec.id, rec.lastname, rec.firstname, rec.age);

                        // Exact, case-sensitive comparison; a null lastname matches neither
                        // branch.
                        if (rec.lastname == "Smith")
                            rec.Delete();

                        if (rec.lastname == "Jones")
                            rec.age = 89;  
                    }

                    // add a new row
                    var person = new person(3);
                    person.firstname = "Fred";
                    person.lastname = "Jacobs";
                    person.age = 42;

                    // add by calling AddObject
                    peopleContext.AddObject(person);

                    // save it all
                    peopleContext.SaveChanges();

                    Console.WriteLine("After...");
                    // Re-enumerating q sends the query again, so this listing reflects the state
                    // after SaveChanges within the same transaction.
                    foreach (var rec in q) {
                        Console.WriteLine("{0}\t{1}\t{2}\t{3}", rec.id, rec.lastname, rec.firstname, rec.age);
                    }

                    // Reached only after SaveChanges and the listing succeed; any exception before it
                    // leaves the scope uncompleted.
                    ts.Complete();
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                if (ex.InnerException != null)
                    Console.WriteLine(ex.InnerException.Message);
            }
                
        }
    }
}
