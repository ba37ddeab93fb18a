//! Stand-in for the native core library zenlerio_ffi, which cannot be had here. It exports the
//! same C ABI that the generated C# bindings (_UniFFILib) declare, and keeps everything in
//! memory: accounts, rooms and messages live in one shared state, so every client in the process
//! talks to the same "server". No network is used; results are computed from the calls made.

#[macro_use]
mod macros;
mod api;
mod checksums;
mod core;
mod ffi;
mod feed;
mod funcs;
mod news;
mod security;
mod wire;
