#!/usr/bin/python3
# Stand-in for the EdgeRouter: a plain SSH server on 127.0.0.1:22 that accepts the program's
# login and answers each command with one line naming it. It runs none of the commands.
import asyncio
import asyncssh


class Router(asyncssh.SSHServer):
    def begin_auth(self, username):
        return True

    def password_auth_supported(self):
        return True

    def validate_password(self, username, password):
        return (username, password) == ('ubnt', 'YOUR_PASSWORD')


def answer(process):
    process.stdout.write("router stand-in received '%s'\n" % process.command)
    process.exit(0)


async def main():
    key = asyncssh.generate_private_key('ssh-ed25519')
    await asyncssh.listen('127.0.0.1', 22, server_factory=Router, server_host_keys=[key],
                          process_factory=answer, reuse_address=True)
    await asyncio.Event().wait()

asyncio.run(main())
