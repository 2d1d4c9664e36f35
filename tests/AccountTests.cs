/*
 * Checks two Controller calls against the shared test database: login validation, which gives an
 * id or 0, and request adding, which gives growing ids.
 */
using FreePlaySystem;
using FreePlaySystem.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class AccountTests
    {
        private readonly Controller _objController = new Controller();

        [Fact]
        public void ValidateLogin_GivesTheSeededAccountsIdAndZeroForAWrongPassword()
        {
            AdminInfo objAdmin = new AdminInfo();
            objAdmin.UserName = "admin";
            objAdmin.Password = "admin";
            // Relies on an account seeded with the name admin and the password admin; any positive
            // id passes.
            Assert.True(_objController.ValidateLogin(TestDb.strDBConn, objAdmin) > 0);

            objAdmin.Password = "wrong";
            Assert.Equal(0, _objController.ValidateLogin(TestDb.strDBConn, objAdmin));
        }

        [Fact]
        public void AddRequest_GivesEachRequestANewLargerId()
        {
            RequestInfo objRequest = new RequestInfo();
            objRequest.Name = "Visitor";
            objRequest.Email = "visitor@example.org";
            objRequest.Type = "Game";
            objRequest.Other = "PC";
            objRequest.Title = "A wanted game";
            int intFirstID = _objController.AddRequest(TestDb.strDBConn, objRequest);
            // The same RequestInfo is added twice, so no duplicate check may stop the second add,
            // and its id must be larger than the first.
            int intSecondID = _objController.AddRequest(TestDb.strDBConn, objRequest);
            Assert.True(intFirstID > 0);
            Assert.True(intSecondID > intFirstID);
        }
    }
}
